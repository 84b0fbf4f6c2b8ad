/*
 * Switches between the game screen and the menus for the rest of the client, reached through the
 * static Instance that the constructor sets. The constructor also copies the clips and message-box
 * prefab from its script. OnInitEnd finds the two panels and a scene object by name, then
 * schedules OnPostInit on the timeline, which takes the GameScreenX and MainMenuX from those
 * panels, hands each this manager and opens the main menu. GameScreen and MainMenu stay null until
 * then, so the Show, Enable and Disable methods must not run earlier.
 */
using System;
using System.Xml.Serialization;

using UnityEngine;
using TelriFen;

namespace TelriFen.Client
{
	public class PaneManagerX : GameComponentX
	{

		public PaneManagerDef	Def	{ get; private set; }

		public UIPanel PanelGameScreen;
		public UIPanel PanelMainMenu;
		public GameObject GameScreenMenuPanel;


		GameObject MessageBox;

		public GameScreenX	GameScreen;
		public MainMenuX MainMenu;
		public MainMenuNew main;
		public GameObject mainMenuNew;


		/// <summary>
		/// Assigned by each constructor call, so the last PaneManagerX built is the one callers
		/// reach.
		/// </summary>
		public static PaneManagerX	Instance;

		public AudioClip ClipButtonClick;
		public AudioClip ClipPanelBouncing;

		public AudioClip ClipOpenMenu;
		public AudioClip ClipCloseMenu;

		private GameObject prefabMessageBox;
		/// <summary>
		/// Passed unchanged through ShowTutorial to GameScreenX.ShowTutorial along with an int and
		/// a duration.
		/// </summary>
		public enum TuteMsgs
		{
			TuteLeft,
			TuteRight,
			TuteSlide,
			TuteJump,
			Tute3Laddoos,
			TuteInfo,
			TuteEnd,
		};

		public PaneManagerX(PaneManagerScript script)
		{

			Instance = this;

			Def	= script.PaneManagerDef;


			ClipButtonClick			= script.ClipButtonClick;
			ClipPanelBouncing	= script.ClipPanelBouncing;

			ClipOpenMenu		= script.ClipOpenMenu;
			ClipCloseMenu		= script.ClipCloseMenu;

			prefabMessageBox = script.PrefabMessageBox;
		}

		public void openMessageBox(string message)
		{
			// Each call instantiates a new box; the field keeps only the newest, which the OK
			// script receives through parentRef.
			MessageBox = UnityEngine.Object.Instantiate(prefabMessageBox) as GameObject;
			MessageBox.gameObject.GetComponentInChildren<UILabel>().text = message;
			MessageBox.gameObject.GetComponentInChildren<MessageBoxOKScript>().parentRef(MessageBox);
		}
		public override void OnInitEnd()
		{

			base.OnInitEnd();

			// These lookups depend on the child names GameScreen and Main Menu.
			PanelGameScreen		= ComponentScript.GetComponentInChildrenRequired<UIPanel>("GameScreen");
			PanelMainMenu	= ComponentScript.GetComponentInChildrenRequired<UIPanel>("Main Menu");
			mainMenuNew=GameObject.Find("ChotaBheemMainMenuTests01").gameObject;


			// OnPostInit runs from the timeline rather than here, so GameScreen and MainMenu
			// remain null until the timeline fires it.
			BaseObjX.Timeline.AddSingleEvent(OnPostInit, 0.0f);
		}

		void OnPostInit()
		{

			GameScreen	= PanelGameScreen.GetComponentRequired<GameScreenScript>().GameScreen;
			GameScreen.OnPostInit(this);

			MainMenu	= PanelMainMenu.GetComponentRequired<MainMenuScript>().MainMenu;
			MainMenu.OnPostInit(this);


			ShowMainMenu();
		
		}


		public void ShowTutorial(TuteMsgs msg, int tuteMsg, float duration)
		{
			GameScreen.ShowTutorial(msg,tuteMsg, duration);
		}
		public void ShowGameScreen()
		{	
			MainMenu.SetActive(false);
			GameScreen.SetActive(true);
			GameScreen.RestartGame();

			mainMenuNew.gameObject.SetActive(true);
		}
		public void ShowGameResult()
		{	
	
			MainMenu.ShowGameResult(true);
		}

		public void ShowMainMenu()
		{	
			GameScreen.SetActive(false);
			MainMenu.SetActive(true);

			mainMenuNew.gameObject.SetActive(true);

		}
		/// <summary>
		/// Unlike ShowMainMenu, this leaves mainMenuNew's active state alone and asks its
		/// MainMenuCenterPoint to play the ring opening from pause, logging an error if that
		/// component is absent.
		/// </summary>
		public void ShowMainMeuFromPause(){

			GameScreen.SetActive(false);
			MainMenu.SetActive(true);
			MainMenuCenterPoint centerScript = mainMenuNew.gameObject.GetComponent<MainMenuCenterPoint>();

			if(centerScript != null)
			{
				centerScript.OpenRingMenuFromPause();
			}
			else
			{
				Debug.LogError("Unable to play open animation from Main menu!, NULL Reference error from "+this.GetType().Name);
			}
		}
		public void DisableStore()
		{
			MainMenu.ShowStore(false);
		}
		public void EnableStore()
		{
			MainMenu.ShowStore(true);
		}

		public void EnablestoreFromRevive()
		{
			MainMenu.DisableGameResult(false);
			MainMenu.ShowStore(true);
			MainMenu.EnableStorefromRevive(true);
		}
		public void DisableAchievements()
		{
			MainMenu.EnableAchievementsScreen(false);
			MainMenu.MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state = MainMenuCenterPoint.screenstate.Player;
			// Runner 0 turns on the first profile; any other index turns on the other one.
			if(MainGameX.Instance.ProfileInfo.CurrentRunner()==0)
			{
			MainmenuWidgetTests.ToggleChotaBheemPlayerProfile(true);
			}
			else
			{
				MainmenuWidgetTests.ToggleKaliyaPlayerProfile(true);
			}
			Debug.Log("Achivements Disabled");
		}
		public void DisableCredits()
		{
			MainMenu.EnableCreditsScreen(false);
			MainMenu.MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state = MainMenuCenterPoint.screenstate.Options;

		}
		public void DisableUpgrades()
		{
			MainMenu.EnableUpgradesScreen(false);
			MainMenu.MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state = MainMenuCenterPoint.screenstate.Player;
			Debug.Log("Upgrades Disabled");
		}
		public void DisableUpgradesWhenGoesToStore()
		{ 
			// Order matters: DisableAchievements sets state to Player and turns a runner profile
			// on, and the later lines turn the profile off and set state to Store, so the store
			// state is what remains.
			Instance.DisableAchievements();
			Instance.DisableUpgrades();
			EnableStore ();

			MainmenuWidgetTests.TogglePlayerProfile (false);
			MainMenu.MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state = MainMenuCenterPoint.screenstate.Store;
			// Swaps the home icons from upgrades to store: the upgrades sprites and rotation go
			// off, the store ones on.
			MenuHomeX.SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;
			MenuHomeX.SelectedStoreIcon.GetComponent<UISprite>().enabled = true;
			MenuHomeX.RotatedStoreIcon.GetComponent<UISprite>().enabled = true;
			MenuHomeX.RotatedStoreIcon.GetComponent<TweenRotation>().enabled = true;
			MenuHomeX.RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
			MenuHomeX.RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
			MenuHomeX.group2Upgrades.SetActive(true);
			Debug.Log("Disabled");
		}
		public void DisablePlayer()
		{
			MainMenu.DisableCharacterScreen();
		}
		public void DisableLeaderboard()
		{
			MainMenu.DisableLeaderboardScreen(true);
		}
		public void DisableOptions()
		{
			MainMenu.ShowOptions(false);
		}

		public void PlayGame()
		{

			ShowGameScreen();

		}

		public void PauseGame(bool bPaused)
		{

			BaseObjX.World.PauseGame(bPaused);

		}

		public void OnPlayerDied(bool revive)
		{
			GameScreen.OnPlayerDied(revive);
		}
		public void DisableHUD()
		{
			GameScreen.SetActive (false);
		}
	};
}
