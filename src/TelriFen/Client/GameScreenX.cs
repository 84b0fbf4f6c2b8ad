using System.Collections.Generic;

using UnityEngine;
using TelriFen;

namespace TelriFen.Client
{
	/// <summary>
	/// Client side of the game screen: starts and pauses runs, wires the pause menu and its button,
	/// shows the revive offer and the tutorial hints, and keeps the run's HUD up to date.
	/// </summary>
	public class GameScreenX : GameComponentX
	{
		public GameScreenDef Def { get; private set; }

		public UIPanel PanelInGameMenu;
		public UIPanel PanelInRevive;

		/// <summary>
		/// The pause menu's music and sound buttons; each has an "sbPlus" child that shows the
		/// setting as on.
		/// </summary>
		public GameObject pauseMusic;
		public GameObject pauseSFX;

		/// <summary>
		/// Set by a flying combo icon (unitHUD) when it arrives; OnUpdate then shows the combo's
		/// icon and clears it.
		/// </summary>
		public bool isApplyLadooComboTex;
		public bool isClickedGameResultBack;

		/// <summary>
		/// Scene objects that scripts without a reference to this screen switch on and off. They
		/// come from GameScreenScript and are set in OnPostInit.
		/// </summary>
		public static GameObject objLaddoobooster;
		public static GameObject objLifebooster;
		public static GameObject reloadPanel;
		public static GameObject reloadDiwalli;
		public static GameObject reloadBangBang;
		public static GameObject loading;
		public static GameObject reloadPlay;
		public static GameObject LaddooBlastsMess;
		public static GoogleMobileAdsDemoScript adscript;

		PaneManagerX PaneManager;
		GameScreenScript script;
		List<MenuButtonX> menuButtons;
		LadooMec.LaddooType comboType = LadooMec.LaddooType.Unknown;
		int shownScore;
		float timeTutorialOver;
		float timeBlastsMessOver;

		public GameScreenX(GameScreenScript script)
		{
			this.script = script;
			Def = script.GameScreenDef;

			PanelInGameMenu = script.InGameMenu;
			PanelInRevive = script.InGameRevive;
		}

		/// <summary>
		/// Runs on the first timeline tick, once the buttons under this screen have their
		/// components; the pause menu and pause buttons throw until it has run.
		/// </summary>
		public void OnPostInit(PaneManagerX paneManager)
		{
			PaneManager = paneManager;

			foreach (var menuscript in ComponentScript.GetComponentsInChildren<InGameMenuScript>())
			{
				menuscript.InGameMenu.OnPostInit(PanelInGameMenu, this);

				if (menuscript.InGameMenu.Def.ButtonType == InGameMenuDef.ButtonTypes.BtnMusic)
				{
					pauseMusic = menuscript.gameObject;
				}
				else if (menuscript.InGameMenu.Def.ButtonType == InGameMenuDef.ButtonTypes.BtnSfx)
				{
					pauseSFX = menuscript.gameObject;
				}
			}

			menuButtons = new List<MenuButtonX>();
			foreach (var buttonscript in ComponentScript.GetComponentsInChildren<MenuButtonScript>())
			{
				menuButtons.Add(buttonscript.MenuButton);
				buttonscript.MenuButton.OnPostInit(this);
			}

			objLifebooster = script.LifeBooster;
			objLaddoobooster = script.LaddooBooster;
			reloadPanel = script.ReloadPanel;
			reloadDiwalli = script.ReloadDiwali;
			reloadBangBang = script.ReloadBangBang;
			loading = script.ReloadLoading;
			reloadPlay = script.ReloadPlay;
			LaddooBlastsMess = script.LaddooBlastsMess;
			// Set in its Awake, which has run by the first tick.
			adscript = GoogleMobileAdsDemoScript.ref_GoogleMobileAd;

			// Every pause-menu click starts with RevivePanelScript.Resumeanimaiton, which needs the
			// runner.
			RevivePanelScript.bheem = MainGameX.Instance.GameObjectHuman;

			// The pause menu's ticks start in step with the saved settings.
			pauseMusic.transform.FindChild("sbPlus").gameObject.SetActive(MainGameX.Instance.UserSettingsInfo.Music == 1);
			pauseSFX.transform.FindChild("sbPlus").gameObject.SetActive(MainGameX.Instance.UserSettingsInfo.Sound == 1);
		}

		public void SetActive(bool isActive)
		{
			NGUITools.SetActiveSelf(GameObject, isActive);
		}

		#region Run control

		/// <summary>
		/// Starts a run in place: every PlayGame, Resume or Restart from the pause menu, and Reload
		/// come here. The screen is reset now; MainGameX.RunGame resets the run and the runner one
		/// timeline step later.
		/// </summary>
		public void RestartGame()
		{
			PauseGame(false);
			ShowInGameMenu(false);
			ShowWaitScreen(false);

			ActivateLifeSaverSlider(false);
			ActivateLaddooSaverSlider(false);
			ActivateBlasterSlider(false);
			ActivateLadooSlider(false);
			StopLadooEatingAnimations();
			HideTutorialMessages();
			LaddooBlastsMess.SetActive(false);

			// ControllerX.UpdateController drops itself (returns -1) when it sees a run that is
			// both over and running, so the update left from the last run (or from load) ends
			// within its 0.005 s step; RunGame then schedules the only new one.
			MainGameX.Instance.IsGameOver = true;
			MainGameX.Instance.IsGameRunning = true;
			BaseObjX.Timeline.AddSingleEvent(MainGameX.Instance.RunGame, 0.01f);
		}

		/// <summary>
		/// Pausing also hides the pause button and the flying laddoo icons; resuming shows them.
		/// </summary>
		public void PauseGame(bool bPaused)
		{
			PaneManager.PauseGame(bPaused);
			ShowGameScreenPanel(!bPaused);
		}

		public void ShowWaitScreen(bool show)
		{
			script.InGameWaitScreen.gameObject.SetActive(show);
		}

		/// <summary>
		/// Ends the run (folding it into the profile) and goes back to the ring menu unpaused.
		/// </summary>
		public void ShowMainMenuFromPause()
		{
			PaneManager.PauseGame(false);
			MainGameX.Instance.SetGameOver(true);
			PaneManager.ShowMainMeuFromPause();
		}

		/// <summary>
		/// The game screen's own controls: the pause buttons and the flying laddoo icons.
		/// </summary>
		public void ShowGameScreenPanel(bool show)
		{
			foreach (MenuButtonX button in menuButtons)
			{
				button.Show(show);
			}

			if (show)
			{
				LadduCollectionTests.Instance.ShowUI();
			}
			else
			{
				LadduCollectionTests.Instance.HideUI();
			}
		}

		/// <summary>
		/// Showing brings the pause menu down and pauses the game; the tween runs on real time, so
		/// it still moves while paused. Hiding slides it up out of view as the menu's own buttons
		/// do.
		/// </summary>
		public void ShowInGameMenu(bool show)
		{
			if (show)
			{
				PanelInGameMenu.gameObject.SetActive(true);
				TweenPosition.Begin(PanelInGameMenu.gameObject, 1f, Vector3.zero);
				PauseGame(true);
			}
			else
			{
				PanelInGameMenu.gameObject.GetComponent<UIBouncer>().enabled = false;
				TweenPosition.Begin(PanelInGameMenu.gameObject, 1f, new Vector3(0f, 1600f, 0f));
			}
		}

		/// <summary>
		/// True shows the revive offer: the revive panel is activated and its inner panel brought
		/// down. False hides it again.
		/// </summary>
		public void OnPlayerDied(bool revive)
		{
			ShowGameScreenPanel(!revive);

			if (revive)
			{
				PanelInRevive.gameObject.SetActive(true);
				GameObject revivePanel = PanelInRevive.transform.FindChild("Anchor - Center").transform.FindChild("RevivePanel").gameObject;
				revivePanel.GetComponent<UIBouncer>().enabled = false;
				TweenPosition.Begin(revivePanel, 1f, Vector3.zero);
			}
			else
			{
				PanelInRevive.gameObject.SetActive(false);
			}
		}

		#endregion

		#region Tutorial

		/// <summary>
		/// Shows the hint for msg for duration seconds, on tutorial runs only. The hints are chosen
		/// by msg; tuteMsg, the running count of hints, is not needed for that.
		/// </summary>
		public void ShowTutorial(PaneManagerX.TuteMsgs msg, int tuteMsg, float duration)
		{
			if (!MainGameX.Instance.UserSettingsInfo.Tutorials)
			{
				return;
			}

			HideTutorialMessages();
			script.TutorialMessages[(int)msg].SetActive(true);
			// The appreciation comes at the last tutorial trigger: the tutorial is done, and
			// MenuHomeX plays without it from now on.
			if (msg == PaneManagerX.TuteMsgs.TuteInfo)
			{
				PlayerPrefs.SetInt("SaveTutorials", 1);
			}

			timeTutorialOver = Now + duration;
			BaseObjX.Timeline.AddSingleEvent(OnTutorialDurationOver, duration);
		}

		void OnTutorialDurationOver()
		{
			// A newer hint pushes the end time forward, so the event of an earlier one does
			// nothing; the 0.1 s margin covers timer rounding.
			if (Now >= timeTutorialOver - 0.1f)
			{
				HideTutorialMessages();
			}
		}

		void HideTutorialMessages()
		{
			foreach (GameObject message in script.TutorialMessages)
			{
				message.SetActive(false);
			}
		}

		#endregion

		#region HUD

		public void ActivateLifeSaverSlider(bool active)
		{
			script.LifeSaverSlider.gameObject.SetActive(active);
		}

		public void ActivateLaddooSaverSlider(bool active)
		{
			script.LaddooSaverSlider.gameObject.SetActive(active);
		}

		public void ActivateBlasterSlider(bool active)
		{
			script.BlasterSlider.gameObject.SetActive(active);
		}

		public void ActivateLadooSlider(bool active)
		{
			script.LadooSlider.gameObject.SetActive(active);
		}

		/// <summary>
		/// Shows the eating animation of that laddoo type while on the carpet. count is the combo
		/// being eaten; LadooMoveTextures counts it down on its own label.
		/// </summary>
		public void PlayLadooEatingAnimation(LadooMec.LaddooType type, int count)
		{
			script.LadooEating[(int)type].SetActive(true);
		}

		public void StopLadooEatingAnimations()
		{
			foreach (GameObject eating in script.LadooEating)
			{
				eating.SetActive(false);
			}
		}

		/// <summary>
		/// The combo has reached the scoring threshold: the combo count pops up.
		/// </summary>
		public void LaddooScoreMove()
		{
			Replay(script.ComboScoreHud);
		}

		/// <summary>
		/// A copy of the type's combo icon flies from the runner to the combo display for each
		/// laddoo added; a double-bonus pickup adds two, and its second copy follows 0.2 s later.
		/// </summary>
		public void OnAddLaddoosInCombo(int laddoosCombo, LadooMec.LaddooType type, int amount)
		{
			comboType = type;
			LadooTextureMoveforAll(type);

			if (amount > 1)
			{
				script.LadooTextureMoveforTwice(type);
			}
		}

		/// <summary>
		/// The copy is put beside the icon it copies; unitHUD flies it, raises
		/// isApplyLadooComboTex on arrival and destroys it.
		/// </summary>
		public void LadooTextureMoveforAll(LadooMec.LaddooType type)
		{
			GameObject icon = ComboIcon(type);
			GameObject tex = Object.Instantiate(icon) as GameObject;
			tex.transform.parent = icon.transform.parent;
			tex.SetActive(true);
			tex.AddComponent<unitHUD>();
		}

		/// <summary>
		/// Runs every frame from GameScreenScript.Update: advances the session time while a run is
		/// on and refreshes the HUD.
		/// </summary>
		public void OnUpdate()
		{
			MainGameX game = MainGameX.Instance;
			HumanX hero = game.Human;

			if (game.IsGameRunning)
			{
				// deltaTime is 0 while paused.
				game.TimerSession += Time.deltaTime;
			}

			if (script.LifeSaverSlider.gameObject.activeSelf)
			{
				script.LifeSaverSlider.sliderValue = hero.GetLifeSaverDurationRatio();
			}
			if (script.LaddooSaverSlider.gameObject.activeSelf)
			{
				script.LaddooSaverSlider.sliderValue = hero.GetLaddooSaverDurationRatio();
			}
			if (script.BlasterSlider.gameObject.activeSelf)
			{
				script.BlasterSlider.sliderValue = hero.GetBlasterDurationRatio();
			}
			if (script.LadooSlider.gameObject.activeSelf)
			{
				script.LadooSlider.sliderValue = hero.GetDoubleBonusRatio();
			}

			// The bonus pops up here rather than on the pickup, because LadooMec sets bonusScore
			// only after it has counted the laddoo.
			int score = game.GetScore();
			if (score != shownScore)
			{
				if (score > shownScore)
				{
					Replay(script.BonusScoreHud);
				}
				shownScore = score;
				script.LblScore.text = score.ToString();
			}
			script.LblLaddoos.text = game.GetLadooScore().ToString();

			if (isApplyLadooComboTex)
			{
				isApplyLadooComboTex = false;
				script.LadooCombo.ladooTexYellow.SetActive(comboType == LadooMec.LaddooType.Yellow);
				script.LadooCombo.ladooTexOrange.SetActive(comboType == LadooMec.LaddooType.Orange);
				script.LadooCombo.ladooTexWhite.SetActive(comboType == LadooMec.LaddooType.White);
			}

			// HumanX.OnAttachMagnet starts the carpet only with a combo of 4 or more, so the button
			// is offered only then.
			script.Carpet.gameObject.SetActive(game.IsGameRunning && !BaseObjX.World.IsGamePaused
				&& LadooMec.LaddoosCombo >= 4 && !hero.IsMagnetAttached);

			if (MainGameX.Disablemess)
			{
				MainGameX.Disablemess = false;
				LaddooBlastsMess.SetActive(true);
				timeBlastsMessOver = Now + 2f;
				BaseObjX.Timeline.AddSingleEvent(OnBlastsMessDurationOver, 2f);
			}
		}

		void OnBlastsMessDurationOver()
		{
			if (Now >= timeBlastsMessOver - 0.1f)
			{
				LaddooBlastsMess.SetActive(false);
			}
		}

		GameObject ComboIcon(LadooMec.LaddooType type)
		{
			switch (type)
			{
			case LadooMec.LaddooType.Orange:
				return script.LadooCombo.ladooTexOrange;
			case LadooMec.LaddooType.White:
				return script.LadooCombo.ladooTexWhite;
			default:
				return script.LadooCombo.ladooTexYellow;
			}
		}

		/// <summary>
		/// The pop-ups hide themselves when done and reset their position on disable, so turning
		/// one off and on starts it over.
		/// </summary>
		static void Replay(GameObject popup)
		{
			popup.SetActive(false);
			popup.SetActive(true);
		}

		#endregion
	}
}
