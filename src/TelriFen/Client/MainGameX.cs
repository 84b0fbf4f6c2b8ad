using System.Collections.Generic;

using UnityEngine;
using TelriFen;

namespace TelriFen.Client
{
	/// <summary>
	/// Holds the state of the run (flags, score, session time), the player's saved data and the
	/// references to the runner and the camera; the last constructed instance is reachable through
	/// Instance.
	/// </summary>
	public class MainGameX : GameComponentX
	{
		public static MainGameX Instance;

		/// <summary>
		/// Set when a blast or double-bonus pickup goes off; GameScreenX shows the blast message
		/// and clears it.
		/// </summary>
		public static bool Disablemess;
		public static bool DisableAudiomess;

		public MainGameDef Def { get; private set; }

		public GameObject MainCamera;

		public ProfileInfo ProfileInfo;
		public UpgradeStatus UpgradesInfo;
		public AchievementsData AchievementsInfo;
		public UserSettings UserSettingsInfo;
		public AudioManager AudioManager;

		public bool isCarpet;

		HumanX human;
		ControllerX controller;
		CameraX cameraX;
		AudioClip clipBackgroundMusic;
		Transform[] track;
		GameObject backgroundMusic;
		int score;
		int ladooScore;

		/// <summary>
		/// The saved data is loaded here, while the scene loads, because LifeSaver.Start, the first
		/// timeline tick and the upgrade and store screens read it before any run.
		/// </summary>
		public MainGameX(MainGameScript script)
		{
			// Set in the constructor so other components can call Instance before OnInitEnd runs.
			Instance = this;

			Def = script.MainGameDef;
			MainCamera = script.MainCamera;
			clipBackgroundMusic = script.ClipBackgroundMusic;
			track = script.Track;

			ProfileInfo = new ProfileInfo();
			ProfileInfo.ReadProfileInfo();

			UpgradesInfo = new UpgradeStatus();
			if (!UpgradesInfo.Init())
			{
				Error("Upgrades not loaded: the 'upgradedescription' resource is missing or malformed");
			}

			AchievementsInfo = new AchievementsData();
			AchievementsInfo.LoadAchievements();

			UserSettingsInfo = new UserSettings();
			UserSettingsInfo.ReadDatafromPlayerPrefs();

			AudioManager = AudioManager.GetInstance();
			AudioManager.SetGlobalVolume(UserSettingsInfo.Sound);
		}

		#region Run state

		public bool IsGameRunning { get; set; }

		public bool IsGameOver { get; set; }

		/// <summary>
		/// Seconds of the current run; GameScreenX.OnUpdate advances it while the run is on.
		/// </summary>
		public float TimerSession { get; set; }

		#endregion

		#region Runner and camera

		/// <summary>
		/// Resolved on first use from the HumanScript on the object tagged "Hero", so it also works
		/// from a Start that runs before this component's OnInitEnd.
		/// </summary>
		public HumanX Human
		{
			get
			{
				if (human == null)
				{
					human = GameObject.FindGameObjectWithTag("Hero").GetComponent<HumanScript>().Human;
				}
				return human;
			}
		}

		public GameObject GameObjectHuman
		{
			get { return Human.GameObject; }
		}

		public ControllerX Controller
		{
			get
			{
				if (controller == null)
				{
					controller = GameObjectHuman.GetComponent<ControllerScript>().Controller;
				}
				return controller;
			}
		}

		public CameraX camera
		{
			get
			{
				if (cameraX == null)
				{
					cameraX = MainCamera.GetComponent<CameraScript>().Camera;
				}
				return cameraX;
			}
		}

		#endregion

		#region Score

		public int GetScore()
		{
			return score;
		}

		/// <summary>
		/// The run's laddoos. UpdateProfileInfo moves them into the profile and zeroes
		/// LadooMec.TotalLaddoos, so after the game over the count kept at that moment is returned.
		/// </summary>
		public int GetLadooScore()
		{
			return IsGameOver ? ladooScore : LadooMec.TotalLaddoos;
		}

		/// <summary>
		/// Called after LadooMec.TotalLaddoos has grown. The HUD counters follow in
		/// GameScreenX.OnUpdate.
		/// </summary>
		public void OnLaddooCollected()
		{
			BaseObjX.World.Achievements.OnLaddooCollected(LadooMec.TotalLaddoos);
		}

		/// <summary>
		/// Adds a pickup's bonus points to the run's score; the laddoos themselves are counted by
		/// LadooMec.
		/// </summary>
		public void OnLaddooCollected(int bonus)
		{
			score += bonus;
		}

		public void OnLaddooAddedInCombo(LadooMec.LaddooType type, int laddooCombo)
		{
			BaseObjX.World.Achievements.OnLaddooAddedInCombo(type, laddooCombo);
		}

		public void SetTotalLaddoosOverall(int amount, bool bAdd)
		{
			ProfileInfo.SetLaddooCount(amount, bAdd);
		}

		#endregion

		#region Run flow

		/// <summary>
		/// Resets the run, the runner and the track in place and starts them. GameScreenX.RestartGame calls
		/// this one timeline step after marking the run over and running, so the controller's old
		/// update has ended before Init schedules a new one.
		/// </summary>
		public void RunGame()
		{
			score = 0;
			ladooScore = 0;
			TimerSession = 0;
			isCarpet = false;

			LadooMec.TotalLaddoos = 0;
			LadooMec.LaddoosCombo = 0;
			LadooMec.ComboTimer = 0;
			LadooMec.MainScore = 1;
			LadooMec.IsfillBar = false;

			HumanX hero = Human;
			// An unknown colour makes the first pickup start a fresh combo.
			hero.LaddooMec.LaddooPicked = LadooMec.LaddooType.Unknown;
			hero.LaddooMec.LaddoCollectOrange = false;
			hero.LaddooMec.LaddoCollectWhite = false;
			hero.LaddooMec.LaddoCollectYellow = false;
			hero.HitVillagersCount = 0;
			hero.CurrentHp = hero.Def.MaxHp;
			hero.IsLifeSaverAttached = true;
			hero.IsLifeSaverFinish = true;
			if (hero.IsMagnetAttached)
			{
				hero.IsMagnetAttached = false;
				hero.DeactivateCarpet();
			}
			hero.GameObject.transform.position = new Vector3(Def.MainCharacterStartPositionX, Def.MainCharacterStartPositionY, Def.MainCharacterStartPositionZ);
			for (int i = 0; i < track.Length; i++)
			{
				LayTrackPiece(track[i], Def.MainCharacterStartPositionZ + i * Def.TrackLength);
			}
			hero.GameObject.rigidbody.velocity = Vector3.zero;
			// Undoes the fall pose that ControllerX.Death leaves on the rig.
			ControllerX.animator.SetBool("CollideWithEntity", false);
			ControllerX.animator.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

			// Init resets speed, level and lane and schedules a new update; it subscribes to input
			// again, so the old subscription is dropped first.
			Controller.DeactivateController();
			Controller.Init();
			Controller.RunGame();
			camera.RunGame();
			BaseObjX.World.Achievements.resetChecks();

			IsGameOver = false;
			IsGameRunning = true;
		}

		/// <summary>
		/// With revive true the run stops and the revive offer shows; false hides it again.
		/// </summary>
		public void OnPlayerDied(bool revive)
		{
			if (revive)
			{
				IsGameRunning = false;
			}
			PaneManagerX.Instance.OnPlayerDied(revive);
		}

		/// <summary>
		/// The run is folded into the profile only on the change to over, so it is counted once.
		/// </summary>
		public void SetGameOver(bool gameOver)
		{
			if (gameOver && !IsGameOver)
			{
				ladooScore = LadooMec.TotalLaddoos;
				BaseObjX.World.Achievements.OnScoreCalculated(score);
				ProfileInfo.UpdateProfileInfo();
			}
			IsGameOver = gameOver;
			IsGameRunning = false;
		}

		/// <summary>
		/// Called once per "TrackStart" trigger: each piece the runner has run off is laid again
		/// after the last one, so the track goes on.
		/// </summary>
		public void UpdateTrackNew()
		{
			foreach (Transform piece in track)
			{
				if (piece.position.z + Def.TrackLength < GameObjectHuman.transform.position.z)
				{
					LayTrackPiece(piece, piece.position.z + track.Length * Def.TrackLength);
				}
			}
		}

		/// <summary>
		/// Puts a piece at z with its laddoos, pickups and triggers on again.
		/// </summary>
		void LayTrackPiece(Transform piece, float z)
		{
			piece.position = new Vector3(piece.position.x, piece.position.y, z);
			foreach (Transform part in piece.GetComponentsInChildren<Transform>(true))
			{
				part.gameObject.SetActive(true);
				if (part.collider != null)
				{
					part.collider.enabled = true;
				}
			}
		}

		/// <summary>
		/// Runs on every ShowMainMenu, shown or hidden: puts the camera in its intro pose facing
		/// the runner, which UpdateCamera needs before the run.
		/// </summary>
		public void ShowIntroScene()
		{
			camera.OnGameReadyToStart();
		}

		public void ActivateCarpet()
		{
			Human.ActivateCarpet();
			// The carpet only starts with a combo of 4 or more.
			isCarpet = Human.IsMagnetAttached;
		}

		/// <summary>
		/// A shield counts as a picked-up ability for the achievements. Off is (false, 0).
		/// </summary>
		public void ShieldAbility(bool active, float duration)
		{
			if (active)
			{
				BaseObjX.World.Achievements.PowerUpCollectedStatus(true);
			}
		}

		public void ShieldSpeedBoostAbility(bool active, float duration)
		{
			if (active)
			{
				BaseObjX.World.Achievements.PowerUpCollectedStatus(true);
			}
		}

		#endregion

		#region Sound

		/// <summary>
		/// Applies and saves the music setting.
		/// </summary>
		public void setVolume()
		{
			backgroundMusic.GetComponent<AudioSource>().volume = UserSettingsInfo.Music;
			UserSettingsInfo.WriteDatatoPlayerPrefs();
		}

		/// <summary>
		/// Stores, applies and saves the sound setting. The listener volume scales all audio, the
		/// music included.
		/// </summary>
		public void setSound(float v)
		{
			UserSettingsInfo.Sound = v;
			AudioManager.SetGlobalVolume(v);
			UserSettingsInfo.WriteDatatoPlayerPrefs();
		}

		/// <summary>
		/// Starts the looping music once, at the music setting's volume, or stops it.
		/// </summary>
		public void SetBackgroundMusic(bool play)
		{
			if (play)
			{
				if (backgroundMusic == null)
				{
					backgroundMusic = AudioManager.PlaySoundRepeat(clipBackgroundMusic);
				}
				backgroundMusic.GetComponent<AudioSource>().volume = UserSettingsInfo.Music;
			}
			else if (backgroundMusic != null)
			{
				AudioManager.DestroySound(backgroundMusic);
				backgroundMusic = null;
			}
		}

		#endregion

		/// <summary>
		/// Fills the "Stats" event: the run's score, laddoos and whole seconds played.
		/// </summary>
		public void OnSessionEnds(ref Dictionary<string, string> stats)
		{
			stats["Score"] = GetScore().ToString();
			stats["Laddoos"] = GetLadooScore().ToString();
			stats["SessionTime"] = ((int)TimerSession).ToString();
		}
	}
}
