/*
 * Drives the main menu's screens. OnInitEnd finds each UIPanel by child name, and OnPostInit,
 * which needs those panels, builds per-screen wrapper lists from child scripts and gives each
 * wrapper its panel and this menu. The screen methods then switch panels on and off, keep the main
 * menu hidden while another screen shows, and move the MainMenuCenterPoint on the found menu
 * object between screen states. Along the way they set public isClicked flags that nothing here
 * clears.
 */
using TelriFen;
using TelriFen.Server;
using TelriFen.DefEnums;
using UnityEngine;
using System;
using System.Collections.Generic;
using net;

namespace TelriFen.Client
{
	public class MainMenuX : GameComponentX
	{
		
		/// <summary>
		/// Set in OnPostInit; DisableGameScreen and PlayGame forward to it and fail if OnPostInit
		/// has not run.
		/// </summary>
		PaneManagerX PaneManager;
		public MenuHomeX MenuHome;
		public StoreX Store;
		public AchievementsX Achievements;
		public OptionsX Options;
		public GameResultX GameResult;
		/// <summary>
		/// Filled by InitCharacterSelection and used by ShowCharacterSelection, so it is null
		/// before OnPostInit.
		/// </summary>
		CharacterSelectionX CharacterSelection;
		public CharacterX Character;
		public UpgradesX upgrades;
		public CreditsX credits;
        public UIPanel panelLeaderboards;
		public UIPanel panelAchievements;
		public UIPanel panelStore;
		public UIPanel panelOptions;
		public UIPanel panelMainMenu;
		public UIPanel panelGameResult;
		public UIPanel panelRevive;
		public UIPanel panelGameResultingame;
		public UIPanel panelReviveingame;
		public UIPanel panelCharacter;
		public UIPanel panelUpgrades;
		public UIPanel panelCredits;
		public UIPanel panelMusic;
		public UIPanel panelSound;
		public UIPanel panelTutorial;
		public UIPanel PanelTutBtn;
		public GameObject MainmenuGameObject;
		public int store;
		public GameObject cancelRevive;
		public GameObject cancelReviveReplay;
		public UIAnchor panelcancelReviveReplay;
		Transform scrollAchievements ;
		Transform scrollStore ;
		public GameObject fbConsole;
		
		/// <summary>
		/// Only Def is taken here; every panel field stays unset until OnInitEnd runs.
		/// </summary>
		public MainMenuX(MainMenuScript script)
		{
			Def = script.MainMenuDef;
		}
		public MainMenuDef Def { get; private set; }
		
		public List<MenuHomeX> MenuHomeButtons { get; private set; }
		public List<StoreX> StoreButtons { get; private set; }
		public List<AchievementsX> AchievementsButtons { get; private set; }
		public List<LeaderboardX> LeaderboardButtons { get; private set; }
		public List<OptionsX> OptionsButtons { get; private set; }
		public List<GameResultX> GameResultButtons { get; private set; }
		public List<ReviveX> ReviveButtons { get; private set; }
		public List<UpgradesX> UpgradesButtons { get; private set; }
		public List<CreditsX> CreditButtons { get; private set; }
		
		public override void OnInitEnd()
		{
			base.OnInitEnd();
			// Each name must match a child in the scene hierarchy; the Required lookup is given
			// the exact child name, so renaming a scene object breaks this.
			panelMainMenu = ComponentScript.GetComponentInChildrenRequired<UIPanel>("MainMenu");
			panelStore = ComponentScript.GetComponentInChildrenRequired<UIPanel>("StorePanel");
			panelAchievements = ComponentScript.GetComponentInChildrenRequired<UIPanel>("Achievements");
			panelOptions = ComponentScript.GetComponentInChildrenRequired<UIPanel>("OptionsPanel");
			panelGameResult = ComponentScript.GetComponentInChildrenRequired<UIPanel>("GameResult");
			panelRevive = ComponentScript.GetComponentInChildrenRequired<UIPanel>("Revive");
			panelLeaderboards = ComponentScript.GetComponentInChildrenRequired<UIPanel>("LeaderBoard");
			panelCharacter = ComponentScript.GetComponentInChildrenRequired<UIPanel>("Character");
			panelUpgrades = ComponentScript.GetComponentInChildrenRequired<UIPanel>("Upgrades");
			panelCredits = ComponentScript.GetComponentInChildrenRequired<UIPanel>("CreditsCenterPanel");
			panelGameResultingame =  ComponentScript.GetComponentInChildrenRequired<UIPanel>("GameResultPanel");
			panelReviveingame =  ComponentScript.GetComponentInChildrenRequired<UIPanel>("RevivePanel");
			// GameObject.Find matches active objects by name and returns null if none exists, so a
			// missing or inactive menu object throws here.
			MainmenuGameObject = GameObject.Find("ChotaBheemMainMenuTests01").gameObject;
			// This anchor is searched under panelMainMenu, and the three panels below under
			// panelOptions, so those parents must be found first.
			panelcancelReviveReplay = panelMainMenu.GetComponentInChildrenRequired<UIAnchor>("Anchor - CenterRevive");
			panelMusic = panelOptions.GetComponentInChildrenRequired<UIPanel>("MusicPanel");
			panelSound = panelOptions.GetComponentInChildrenRequired<UIPanel>("SoundPanel");
			panelTutorial = panelOptions.GetComponentInChildrenRequired<UIPanel>("TutorialPanel");
			// PanelTutBtn and panelTutorial both resolve to the same "TutorialPanel" child.
			PanelTutBtn	=	panelOptions.GetComponentInChildrenRequired<UIPanel>("TutorialPanel");
		}
		
		/// <summary>
		/// Must run after OnInitEnd, because each Init call hands over a panel found there.
		/// InitGameResults and InitUpgradeScreens call ShowMainMenu, which uses MainGameX.Instance,
		/// so that instance must exist by now.
		/// </summary>
		public void OnPostInit(PaneManagerX panemanager)
		{
			PaneManager = panemanager;
			InitMenuHome();
			InitStore();
			InitAchievements();
			InitOptions();
			InitGameRevive();
			InitGameResults();
			InitGameLeaderboards();
			InitCharacterScreens();
			InitCharacterSelection();
			InitUpgradeScreens();
			InitCreditsScreens();
			PaneManagerX.Instance.GameScreen.ShowWaitScreen(false);
		}
		
		void InitMenuHome()
		{
			MenuHomeButtons = new List<MenuHomeX>();
			// GetComponentsInChildren without an includeInactive argument returns components on
			// active objects only, so buttons under inactive objects are skipped; each Init below
			// works the same way.
			foreach(var menuscript in ComponentScript.GetComponentsInChildren<MenuHomeScript>())
			{
				MenuHomeButtons.Add(menuscript.MenuHome);
				menuscript.MenuHome.OnPostInit(panelMainMenu, this);
			}
		}

		void InitStore()
		{
			StoreButtons = new List<StoreX>();
			foreach(var storescript in ComponentScript.GetComponentsInChildren<StoreScript>())
			{
				StoreButtons.Add(storescript.Store);
				storescript.Store.OnPostInit(panelStore, this);
			}
		}
		
		void InitAchievements()
		{
			// The single Achievements field holds the first AchievementsScript found, and the
			// EnableAchievements methods only use that one, while the list holds all of them.
			Achievements = ComponentScript.GetComponentInChildren<AchievementsScript>().Achievements;
			AchievementsButtons = new List<AchievementsX>();
			foreach(var achivementsscript in ComponentScript.GetComponentsInChildren<AchievementsScript>())
			{
				AchievementsButtons.Add(achivementsscript.Achievements);
				achivementsscript.Achievements.OnPostInit(panelAchievements, this);
			}
		}
		
		void InitOptions()
		{
			OptionsButtons = new List<OptionsX>();
			foreach(var optioncript in ComponentScript.GetComponentsInChildren<OptionsScript>())
			{
				OptionsButtons.Add(optioncript.Options);
				optioncript.Options.OnPostInit(panelOptions, this);
			}
		}
		
		void InitGameRevive()
		{
			ReviveButtons = new List<ReviveX>();
			foreach(var revive in ComponentScript.GetComponentsInChildren<ReviveScript>())
			{
				ReviveButtons.Add(revive.Revive);
				revive.Revive.OnPostInit(panelRevive, this);
			}
		}
		
		void InitGameLeaderboards()
		{
			LeaderboardButtons = new List<LeaderboardX>();
			foreach(var leaderboardsscript in ComponentScript.GetComponentsInChildren<Leaderboardscript>())
			{
				LeaderboardButtons.Add(leaderboardsscript.Leaderboard);
				leaderboardsscript.Leaderboard.OnPostInit(panelLeaderboards, this);
			}
		}
		
		void InitCharacterScreens()
		{
			// GetComponentInChildren returns null when no active CharacterScript exists, and
			// reading .Character then throws.
			Character = ComponentScript.GetComponentInChildren<CharacterScript>().Character;
			Character.OnPostInit(panelCharacter, this);			
		}

		void InitCreditsScreens()
		{
			CreditButtons = new List<CreditsX>();
			foreach(var credits in ComponentScript.GetComponentsInChildren<CreditsScript>())
			{
				CreditButtons.Add(credits.Credits);
				credits.Credits.OnPostInit(panelCredits, this);
			}
		}

		
		void InitCharacterSelection()
		{
			CharacterSelection = ComponentScript.GetComponentInChildren<CharacterSelectionScript>().CharacterSelection;
			// Character selection is given the same panelCharacter as the character screen.
			CharacterSelection.OnPostInit(panelCharacter, this);
		}
		
		void InitUpgradeScreens()
		{
			UpgradesButtons = new List<UpgradesX>();
			foreach(var upgrades in ComponentScript.GetComponentsInChildren<UpgradesScript>())
			{
				UpgradesButtons.Add(upgrades.Upgrades);
				upgrades.Upgrades.OnPostInit(panelUpgrades, this);
			}
			// Matches the menu to the panel's state in the scene: if upgrades start inactive,
			// ShowUpgrades(false) shows the main menu and hides the character and upgrades panels;
			// if active, the main menu is hidden instead.
			if (!panelUpgrades.gameObject.activeSelf)
			{
				ShowUpgrades(false);
			}
			else
			{
				ShowUpgrades(true);
			}
		}
		
		void InitGameResults()
		{
			GameResultButtons = new List<GameResultX>();
			foreach(var gameresult in ComponentScript.GetComponentsInChildren<GameResultScript>())
			{
				GameResultButtons.Add(gameresult.GameResult);
				gameresult.GameResult.OnPostInit(panelGameResult, this);
			}
			// Results start hidden, which also calls ShowMainMenu(true) as a side effect.
			ShowGameResult(false);
		}
		
		/// <summary>
		/// Each back flag is only ever set true in this class; none is reset here.
		/// </summary>
		public bool isClickedUpgradesBack = false;
		public bool isClickedUpgradesBackKalia = false;
		public bool isClickedUpgradesBackRaju = false;
		public bool isClickedCreditsBack = false;
		public bool isClickedCharacterBack = false;
		public bool isClickedleaderboardBack = false;
		public bool isClickedShowCharacterSelectionBack = false;
		public bool isClickedstoreback = false;
		public bool isClickedOptionsback = false;
		public bool isClickedLeaderboards = false;
		public bool isClickedAchievementsBack = false;
		public bool isClickedAchievementsKaliaBack = false;
		public bool isClickedAchievementsRajuBack = false;
		/// <summary>
		/// When hiding, the other screens are closed first because ShowCharacter, ShowAchievements,
		/// ShowGameResult and ShowLeaderboards each call ShowMainMenu(true) on close; the last
		/// ShowMainMenu(isActive) overrides them. Example: SetActive(false) shows the menu four
		/// times, then hides it. It also sets isClickedstoreback, isClickedOptionsback and
		/// isClickedLeaderboards.
		/// </summary>
		public void SetActive(bool isActive)
		{
			
			if (!isActive)
			{
				ShowStore(false);
				ShowOptions(false);
				ShowCharacter(false);
				ShowAchievements(false);
				ShowGameResult(false);
				ShowLeaderboards(false);
			}
			ShowMainMenu(isActive);
			if (isActive)
			{
				MainGameX.Instance.SetBackgroundMusic(true);
			}
		}

	/// <summary>
	/// The show argument is not read; the center point is reset to None, the store hidden and the
	/// cancel revive/replay anchor shown.
	/// </summary>
	public void ShowGameResultFromRevive(bool show)
		{
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.None;
			panelStore.gameObject.SetActive(false);
			panelcancelReviveReplay.gameObject.SetActive(true);
	}
		
		/// <summary>
		/// ShowIntroScene is called on both show and hide.
		/// </summary>
		public void ShowMainMenu(bool show)
		{
			panelMainMenu.gameObject.SetActive(show);
			MainGameX.Instance.ShowIntroScene();
			MainmenuGameObject.gameObject.SetActive(show);
		}
		
		/// <summary>
		/// The show argument is not read. Index 1 of MainMenuCenterPoint.buttons handles store,
		/// credits, options and achievements, while index 2 handles upgrades.
		/// </summary>
		public void EnableStorefromRevive(bool show)
		{
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew>().EnableStorePanel();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Store;
		}
		
		
		/// <summary>
		/// The three EnableUpgrades variants differ only in the back flag set and the character
		/// profile toggled. Opening hides that profile and closing shows it, while the shared
		/// profile is hidden in every case and the upgrades screen and state are set either way.
		/// </summary>
		public void EnableUpgradesScreen(bool show)
		{
			if (!show)
			{
				isClickedUpgradesBack	=	true;
				
			}
			MainmenuWidgetTests.TogglePlayerProfile(false);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[2].GetComponent<MainMenuNew> ().EnableUpgrades ();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Upgrades;
			MainmenuWidgetTests.ToggleChotaBheemPlayerProfile (!show);
			
		}

		public void EnableUpgradesScreenKalia(bool show)
		{
			if (!show)
			{
				isClickedUpgradesBackKalia	=	true;				
			}
			MainmenuWidgetTests.TogglePlayerProfile(false);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[2].GetComponent<MainMenuNew> ().EnableUpgrades ();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Upgrades;
			MainmenuWidgetTests.ToggleKaliyaPlayerProfile (!show);			
		}

		public void EnableUpgradesScreenRaju(bool show)
		{
			if (!show)
			{
				isClickedUpgradesBackRaju	=	true;				
			}
			MainmenuWidgetTests.TogglePlayerProfile(false);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[2].GetComponent<MainMenuNew> ().EnableUpgrades ();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Upgrades;
			MainmenuWidgetTests.ToggleRajuPlayerProfile (!show);			
		}
		
		public void EnableCreditsScreen(bool show)
		{
			if (!show)
			{
				isClickedCreditsBack	=	true;
			}
			// Closing only returns to the options panel; the center point state stays at Credits.
			Debug.Log("EnableCreditsScreen .......");
			// Closing goes back to the options screen that the credits were opened from.
			if (show)
			{
				MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew> ().EnableCredits ();
				MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Credits;
			}
			else
			{
				MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew> ().EnableOptionsPanel ();
			}
			
		}
		
		[Obsolete("This method is not using, we're using anoterh CB model",false)]
		public void DisableCharacterScreen()
		{
			isClickedCharacterBack	=	true;
			ShowMainMenu(true);
			
			// Finds only an active object with this exact name, the name Unity gives a clone of a
			// prefab called Characters.
			GameObject go	=	GameObject.Find("Characters(Clone)");
			if(go != null)
			{
				go.SetActive(false);
			}
			
		}
		
		/// <summary>
		/// The argument drives both the flag and main menu visibility, while the state is always
		/// set to Leaderboard.
		/// </summary>
		public void DisableLeaderboardScreen(bool show)
		{
			isClickedleaderboardBack	=	show;
			ShowMainMenu(show);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Leaderboard;
		}
		
		public void ShowCharacterSelection(bool show)
		{
			// Selection and main menu are mutually exclusive: true hides the menu and shows
			// selection, false the reverse.
			isClickedShowCharacterSelectionBack	=	show;
			ShowMainMenu(!show);
			CharacterSelection.Show(show);
		}
		
		public void DisableGameScreen()
		{
			PaneManager.DisableHUD();
		}
		
		public void PlayGame()
		{
			PaneManager.PlayGame();
		}

		/// <summary>
		/// True hides the result panel. False shows it, hides revive and restarts the bounce on the
		/// nested GameResultPanel.
		/// </summary>
		public void DisableRevive(bool show)
		{
			panelGameResult.gameObject.SetActive(!show);
			if(!show)
			{
				panelRevive.gameObject.SetActive(false);
				// FindChild returns null if the "Anchor - Center" or "GameResultPanel" child is
				// renamed, and the chained .gameObject then throws.
				GameObject gameResultPanel = panelGameResult.gameObject.transform.FindChild("Anchor - Center").gameObject.transform.FindChild("GameResultPanel").gameObject;
				gameResultPanel.gameObject.SetActive(true);
				gameResultPanel.GetComponent<UIBouncer>().enabled = true;
				gameResultPanel.GetComponent<UIBouncer>().StartBouce();
			}
		}

		public void ShowPlay()
		{
			// Same named path as DisableRevive, here under the main menu panel.
			GameObject menuPanel = panelMainMenu.gameObject.transform.FindChild("Anchor - Center").gameObject.transform.FindChild("MenuPanel").gameObject;
			menuPanel.SetActive(true);
		}

		/// <summary>
		/// Hiding does not deactivate the panel; it only sets the game screen's back flag. Showing
		/// activates it.
		/// </summary>
		public void DisableGameResult(bool show)
		{
			if (!show)
			{
				PaneManagerX.Instance.GameScreen.isClickedGameResultBack	=	true;
			}
			else 
			{
				panelGameResult.gameObject.SetActive(show);
			}
			
		}
	
		#region "Main Menu Handlers"
		
		/// <summary>
		/// Shows or hides the store panel; false also sets the back flag.
		/// </summary>
		public void ShowStore(bool show)
		{
			if (!show)
			{
				isClickedstoreback	=	true;
			}

			panelStore.gameObject.SetActive(show);
		}
		
		/// <summary>
		/// Main menu and game result are kept opposite to each other.
		/// </summary>
		public void ShowGameResult(bool show)
		{
			ShowMainMenu(!show);
			panelGameResult.gameObject.SetActive(show);			
		}
		
		/// <summary>
		/// panelOptions itself is not toggled here. Showing calls SetValue on each options wrapper,
		/// so InitOptions must have built the list first.
		/// </summary>
		public void ShowOptions(bool show)
		{
			if (!show)
			{
				isClickedOptionsback	=	true;
			}
			if (show)
			{
				foreach(var option in OptionsButtons)
				{
					option.SetValue();
				}
			}
		}
		
		public void ShowUpgrades(bool show)
		{
			// The character panel is toggled together with upgrades.
			ShowMainMenu(!show);
			panelCharacter.gameObject.SetActive(show);
			panelUpgrades.gameObject.SetActive(show);			
		}
		
		public void ShowCredits(bool show)
		{
			ShowMainMenu(!show);
			// The options panel is toggled together with credits.
			panelOptions.gameObject.SetActive(show);
			panelCredits.gameObject.SetActive(show);			
		}
		
		public void ShowCharacter(bool show)
		{
			ShowMainMenu(!show);
			Character.Show(show);
		}
		
		public void ShowLeaderboards(bool show)
		{
			ShowMainMenu(!show);
			panelLeaderboards.gameObject.SetActive(show);
			// The flag is set true on both show and hide.
			isClickedLeaderboards = true;
		}

		public void EnableAchievementsScreen(bool show)
		{
			MainmenuWidgetTests.TogglePlayerProfile(false);
			if (!show)
			{
				isClickedAchievementsBack	=	true;
			}
			// False closes the list; only true opens and bounces it.
			Achievements.ShowAchievements (show);
			if (show)
			{
				MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew> ().EnableAchievements ();
			}
			// The state becomes Achievements on close as well as open.
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Achievements;

			// Opening hides this character's profile and closing shows it again; the shared
			// profile is hidden in both cases.
			MainmenuWidgetTests.ToggleChotaBheemPlayerProfile (!show);
			
		}

		public void EnableAchievementsScreenKalia(bool show)
		{
			MainmenuWidgetTests.TogglePlayerProfile(false);
			if (!show)
			{
				isClickedAchievementsKaliaBack	=	true;
			}
			// Unlike EnableAchievementsScreen, the Kalia and Raju variants always pass true here
			// and always call EnableAchievements; the argument only affects the back flag and the
			// profile toggle.
			Achievements.ShowAchievements (true);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew> ().EnableAchievements ();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Achievements;
			MainmenuWidgetTests.ToggleKaliyaPlayerProfile (!show);
		}

		public void EnableAchievementsScreenRaju(bool show)
		{
			MainmenuWidgetTests.TogglePlayerProfile(false);
			if (!show)
			{
				isClickedAchievementsRajuBack	=	true;
			}
			Achievements.ShowAchievements (true);
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().buttons[1].GetComponent<MainMenuNew> ().EnableAchievements ();
			MainmenuGameObject.GetComponent<MainMenuCenterPoint>().state=MainMenuCenterPoint.screenstate.Achievements;
			MainmenuWidgetTests.ToggleRajuPlayerProfile (!show);
		}




		public void ShowAchievements(bool show)
		{
			// The achievements panel and main menu are kept opposite to each other.
			ShowMainMenu(!show);
			panelAchievements.gameObject.SetActive(show);


		}
		#endregion
	}
}
