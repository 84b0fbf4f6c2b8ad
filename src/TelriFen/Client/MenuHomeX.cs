/*
 * Turns clicks on home-menu and game-result buttons into menu and game actions; each instance
 * handles one button, chosen by the ButtonType of the definition it takes from its script.
 * OnInitEnd looks up the six tab groups, their "Selected" and "Rotated" icons and the options
 * panel by name, and stores them in static fields that every instance shares. OnPostInit must then
 * supply the main menu, which the play, result and achievements buttons call into. OnClick
 * switches on the button type: tab buttons swap which tab looks highlighted, play buttons set the
 * tutorial state and start or restart a run, and the rest open links, show screens or quit.
 */
using UnityEngine;

namespace TelriFen.Client {
public class MenuHomeX : GameComponentX {
    /// <summary>
    /// Opened with Application.OpenURL by the DiwaliBlast button type; the string is passed
    /// unchanged, so editing it changes only where that button leads.
    /// </summary>
    private string diwaliblast = "https://store.example/apps/developer?id=Sample+Studio";
    /// <summary>
    /// Opened the same way by the BangBang button type.
    /// </summary>
    private string bangbang = "https://store.example/apps/details?id=com.samplestudio.SampleGame";

    /// <summary>
    /// Null until OnPostInit runs; the play, play-again, tutorial, achievements and result cases
    /// dereference it, so clicking one of them before OnPostInit throws.
    /// </summary>
    public MainMenuX MainMenu;

    /// <summary>
    /// Keeps only the definition from the script; no scene objects are looked up here, so the
    /// static fields stay unset until OnInitEnd.
    /// </summary>
    public MenuHomeX(MenuHomeScript script) {
        Def = script.MenuHomeDef;
    }

    /// <summary>
    /// Its ButtonType picks the branch OnClick takes; a type with no case of its own ends in the
    /// default error.
    /// </summary>
    public MenuHomeDef Def { get; private set; }

    private UIPanel Parent;

    public UIButton UIButton;

    private int store;

    /// <summary>
    /// The six group objects below are static, so each MenuHomeX shares them and each OnInitEnd
    /// call overwrites them with whatever GameObject.Find returns at that time.
    /// </summary>
    public static GameObject group1Character;

    public static GameObject group2Upgrades;

    public static GameObject group3Store;

    public static GameObject group4Leaderboard;

    public static GameObject group5Achivements;

    public static GameObject group6Options;

    /// <summary>
    /// The highlight shown on the tab that is currently open; the tab cases enable one of these and
    /// disable the other five.
    /// </summary>
    public static GameObject SelectedCharacterIcon;

    public static GameObject SelectedUpgradesIcon;

    public static GameObject SelectedStoreIcon;

    public static GameObject SelectedLeaderboardIcon;

    public static GameObject SelectedCAchivementsIcon;

    public static GameObject SelectedOptionsIcon;

    public static GameObject optionsPanel;

    /// <summary>
    /// Spinning highlight for each tab: both its UISprite and its TweenRotation are switched with
    /// the matching Selected icon, so a tab shows as open only while all three are enabled.
    /// </summary>
    public static GameObject RotatedCharacterIcon;

    public static GameObject RotatedUpgradesIcon;

    public static GameObject RotatedStoreIcon;

    public static GameObject RotatedLeaderboardIcon;

    public static GameObject RotatedAchivementsIcon;

    public static GameObject RotatedOptionsIcon;

    /// <summary>
    /// Set only by the BtnEmpty case.
    /// </summary>
    public bool isClickedMenu = false;

    /// <summary>
    /// Must run while the named objects are active, because GameObject.Find skips inactive objects
    /// and returns null for them; a null here surfaces later as a NullReferenceException when
    /// OnClick calls GetComponent or SetActive on it.
    /// </summary>
    public override void OnInitEnd() {
        base.OnInitEnd();
        // The tab cases deactivate their own group, so a rerun of OnInitEnd while a tab is open
        // would store null for that group.
        group1Character = GameObject.Find("group1");
        group2Upgrades = GameObject.Find("group2");
        group3Store = GameObject.Find("group3");
        group4Leaderboard = GameObject.Find("group4");
        group5Achivements = GameObject.Find("group5");
        group6Options = GameObject.Find("group6");

        SelectedCharacterIcon = GameObject.Find("SelectedCharacterIcon");
        SelectedUpgradesIcon = GameObject.Find("SelectedUpgradesIcon");
        SelectedStoreIcon = GameObject.Find("SelectedStoreIcon");
        SelectedLeaderboardIcon = GameObject.Find("SelectedLeaderboardIcon");
        SelectedCAchivementsIcon = GameObject.Find("SelectedCAchivementsIcon");
        SelectedOptionsIcon = GameObject.Find("SelectedOptionsIcon");

        RotatedCharacterIcon = GameObject.Find("RotatedCharacterIcon");
        RotatedUpgradesIcon = GameObject.Find("RotatedUpgradesIcon");
        RotatedStoreIcon = GameObject.Find("RotatedStoreIcon");
        RotatedLeaderboardIcon = GameObject.Find("RotatedLeaderboardIcon");
        RotatedAchivementsIcon = GameObject.Find("RotatedAchivementsIcon");
        RotatedOptionsIcon = GameObject.Find("RotatedOptionsIcon");
        Debug.Log(" initlized ................................MenuHomeX");
        // The options panel is found after the log line, so the log does not confirm that this
        // lookup succeeded.
        optionsPanel = GameObject.Find("OptionsPanel");
    }

    /// <summary>
    /// Supplies the parent panel and the main menu; call it after construction and before any click
    /// that reaches MainMenu.
    /// </summary>
    public void OnPostInit(UIPanel parent, MainMenuX mainmenu) {
        Parent = parent;
        MainMenu = mainmenu;
    }

    /// <summary>
    /// A single switch on Def.ButtonType, with one case per button type and at most one case's
    /// effects per click; mainmenuNew is used only by the tab cases, and scr only by the two play
    /// cases, where a non-null scr means the wait screen is shown instead of starting straight
    /// away.
    /// </summary>
    public void OnClick(MainMenuNew mainmenuNew, GameObject scr = null) {
        switch (Def.ButtonType) {

            case MenuHomeDef.ButtonTypes.BtnPlay:
                // Play and PlayAgain both zero the session timer and park the result and revive
                // panels at local y 1600 before anything else, so a new run never starts with them
                // where they were.
                MainGameX.Instance.TimerSession = 0;
                MainMenu.DisableGameResult(false);
                MainMenu.panelGameResultingame.gameObject.transform.localPosition = new Vector3(0, 1600, 0);
                MainMenu.panelReviveingame.gameObject.transform.localPosition = new Vector3(0, 1600, 0);
                // GetInt returns 0 when the key was never saved, so a first run goes into tutorial
                // mode: the life and laddoo boosters are hidden and the tooltip is hidden; any
                // other stored value shows the tooltip and both boosters.
                if (PlayerPrefs.GetInt("SaveTutorials") == 0) {
                    MainGameX.Instance.UserSettingsInfo.Tutorials = true;
                    GameScreenX.objLifebooster.SetActive(false);
                    GameScreenX.objLaddoobooster.SetActive(false);
                    TooltipScript.Instance.HideToolTip();
                } else {
                    TooltipScript.Instance.ShowToolTip();
                    MainGameX.Instance.UserSettingsInfo.Tutorials = false;
                    GameScreenX.objLifebooster.SetActive(true);
                    GameScreenX.objLaddoobooster.SetActive(true);
                }
                // With a screen object passed in, Play only activates it and turns on the wait
                // screen; PlayGame and the tab reset below run only when scr is null.
                if ( scr != null) {
                    scr.SetActive(true);
                    PaneManagerX.Instance.GameScreen.ShowWaitScreen(true);
                } else {
                    MainMenu.PlayGame();

                    // When the store and upgrades groups are both active, neither of those two
                    // tabs is open, so their selected and rotating icons are switched off.
                    if (group3Store.activeSelf == true && group2Upgrades.activeSelf == true) {
                        SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        SelectedStoreIcon.GetComponent<UISprite>().enabled = false;

                        RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        RotatedStoreIcon.GetComponent<UISprite>().enabled = false;

                        RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                    }
                    // True when any of the six groups is inactive, that is when some tab is still
                    // open; the block then clears every highlight and reactivates all six groups,
                    // leaving no tab selected. With all six already active the block is skipped.
                    if (!group1Character.activeSelf || !group2Upgrades.activeSelf || !group3Store.activeSelf
                       || !group4Leaderboard.activeSelf || !group5Achivements.activeSelf || !group6Options.activeSelf) {
                    SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                        SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                        SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                        SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                        SelectedStoreIcon.GetComponent<UISprite>().enabled = false;
                        SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                        RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                    RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                    RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                        RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;
                        RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        RotatedStoreIcon.GetComponent<UISprite>().enabled = false;

                    RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                    RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                    RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;

                        group1Character.SetActive(true);
                        group2Upgrades.SetActive(true);
                        group3Store.SetActive(true);
                        group4Leaderboard.SetActive(true);
                        group5Achivements.SetActive(true);
                        group6Options.SetActive(true);
                    }

                 
                   
                    Debug.Log("BtnGameResultPlay");
                }
                break;

            // Restarts from the result screen: unlike Play it also deactivates the result panel,
            // then marks the game over and shows the reload panel, which is what the Reload button
            // type waits for.
            case MenuHomeDef.ButtonTypes.BtnPlayAgain:
              

                MainGameX.Instance.TimerSession = 0;
                MainMenu.DisableGameResult(false);
                MainMenu.panelGameResultingame.gameObject.SetActive(false);
                MainMenu.panelGameResultingame.gameObject.transform.localPosition = new Vector3(0, 1600, 0);
                MainMenu.panelReviveingame.gameObject.transform.localPosition = new Vector3(0, 1600, 0);
                if (PlayerPrefs.GetInt("SaveTutorials") == 0) {
                    MainGameX.Instance.UserSettingsInfo.Tutorials = true;
                    GameScreenX.objLifebooster.SetActive(false);
                    GameScreenX.objLaddoobooster.SetActive(false);
                    TooltipScript.Instance.HideToolTip();
                } else {
                    TooltipScript.Instance.ShowToolTip();
                    MainGameX.Instance.UserSettingsInfo.Tutorials = false;
                    GameScreenX.objLifebooster.SetActive(true);
                    GameScreenX.objLaddoobooster.SetActive(true);
                }  
                // The Reload case acts only while this flag is true, so PlayAgain has to run
                // before a Reload click does anything.
                MainGameX.Instance.IsGameOver = true;
                GameScreenX.reloadPanel.SetActive(true);
                Reload.ref_reload.ReloadtimeTrue();
                // A non-null scr is hidden here rather than shown, then the wait screen is turned
                // on; without scr the reload object's RanodomAdds is called instead.
                if ( scr != null) {
                    scr.SetActive(false);
                    PaneManagerX.Instance.GameScreen.ShowWaitScreen(true);
                } else {
                    Debug.Log("BtnGameResultPlay");

                    Reload.ref_reload.RanodomAdds();
                }
                break;

            // Does nothing unless IsGameOver is true; otherwise it hides the reload panel,
            // restarts the game through the game screen, and resets the tab highlights with the
            // same two checks the Play case uses.
            case MenuHomeDef.ButtonTypes.Reload:
                if(MainGameX.Instance.IsGameOver == true) { 
                    GameScreenX.reloadPanel.SetActive(false);
                    PaneManagerX.Instance.GameScreen.RestartGame();



                // Same rule as in Play: both store and upgrades groups active means neither tab is
                // open, so their icons are cleared.
                if (group3Store.activeSelf == true && group2Upgrades.activeSelf == true) {
                        SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        SelectedStoreIcon.GetComponent<UISprite>().enabled = false;

                        RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        RotatedStoreIcon.GetComponent<UISprite>().enabled = false;

                        RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                    }
                    if (!group1Character.activeSelf || !group2Upgrades.activeSelf || !group3Store.activeSelf
                       || !group4Leaderboard.activeSelf || !group5Achivements.activeSelf || !group6Options.activeSelf) {
                        SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                        SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                        SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                        SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                        SelectedStoreIcon.GetComponent<UISprite>().enabled = false;
                        SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                        RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                        RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                        RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                        RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;
                        RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                        RotatedStoreIcon.GetComponent<UISprite>().enabled = false;

                        RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                        RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;

                        group1Character.SetActive(true);
                        group2Upgrades.SetActive(true);
                        group3Store.SetActive(true);
                        group4Leaderboard.SetActive(true);
                        group5Achivements.SetActive(true);
                        group6Options.SetActive(true);
                    }
                }
                break;

            // The two link buttons only open their fields' URLs; no menu state changes.
            case MenuHomeDef.ButtonTypes.DiwaliBlast:
                UnityEngine.Application.OpenURL(diwaliblast);
                break;

            case MenuHomeDef.ButtonTypes.BangBang:
                UnityEngine.Application.OpenURL(bangbang);
                break;

            // Each tab case keeps one rule: its own group is deactivated while its Selected icon,
            // Rotated icon and rotation tween are enabled, the other five tabs' icons and tweens
            // are disabled, and the other five groups are reactivated. For example, after Store
            // the store group is the only inactive group and only the store icons show.
            case MenuHomeDef.ButtonTypes.BtnStore:
                // The screen state is set before the panel is enabled, in the same order in every
                // tab case.
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Store;
                mainmenuNew.EnableStorePanel();
                group3Store.SetActive(false);

                SelectedStoreIcon.GetComponent<UISprite>().enabled = true;
                RotatedStoreIcon.GetComponent<UISprite>().enabled = true;
                RotatedStoreIcon.GetComponent<TweenRotation>().enabled = true;

                SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;
                RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                
                
                // Reactivating the others is what closes a tab that was open before; the store
                // group itself stays inactive until another tab or a play reset turns it back on.
                group1Character.SetActive(true);
                group2Upgrades.SetActive(true);
                group4Leaderboard.SetActive(true);
                group5Achivements.SetActive(true);
                group6Options.SetActive(true);
                break;

            // Starts a run in tutorial mode without reading the saved tutorial flag: it closes the
            // options tab, parks the options panel at local y 1600 and stops its bouncer, then
            // forces Tutorials on and hides both boosters before PlayGame.
            case MenuHomeDef.ButtonTypes.BtnTutorial:
                TooltipScript.Instance.HideToolTip();
                optionsPanel.transform.localPosition = new Vector3(0, 1600, 0);
                group6Options.SetActive(true);
                SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                // With the bouncer left enabled, the panel moved just above could be animated
                // again.
                optionsPanel.GetComponent<UIBouncer>().enabled = false;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;
                MainGameX.Instance.UserSettingsInfo.Tutorials = true;
                GameScreenX.objLaddoobooster.SetActive(false);
                GameScreenX.objLifebooster.SetActive(false);
                MainMenu.PlayGame();
                break;

            // Same tab rule as Store, applied to the options group and its icons.
            case MenuHomeDef.ButtonTypes.BtnOptions:
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Options;
                mainmenuNew.EnableOptionsPanel();
                group6Options.SetActive(false);

                SelectedOptionsIcon.GetComponent<UISprite>().enabled = true;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = true;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = true;

                SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                SelectedStoreIcon.GetComponent<UISprite>().enabled = false;
                SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                RotatedStoreIcon.GetComponent<UISprite>().enabled = false;
                RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;


                group1Character.SetActive(true);
                group2Upgrades.SetActive(true);
                group3Store.SetActive(true);
                group4Leaderboard.SetActive(true);
                group5Achivements.SetActive(true);
                break;

            // Same tab rule as Store, applied to the upgrades group and its icons.
            case MenuHomeDef.ButtonTypes.BtnUpgrades:
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Upgrades;
                mainmenuNew.EnableUpgrades();
                group2Upgrades.SetActive(false);

                SelectedUpgradesIcon.GetComponent<UISprite>().enabled = true;
                RotatedUpgradesIcon.GetComponent<UISprite>().enabled = true;
                RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = true;

                SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                SelectedStoreIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                RotatedStoreIcon.GetComponent<UISprite>().enabled = false;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;

                RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;

                group1Character.SetActive(true);
                group3Store.SetActive(true);
                group4Leaderboard.SetActive(true);
                group5Achivements.SetActive(true);
                group6Options.SetActive(true);
                break;

            // Follows the tab rule for the character group, then sets the character screen's arrow
            // buttons, models and profile to match the saved selection.
            case MenuHomeDef.ButtonTypes.BtnCharacter:
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Player;
                mainmenuNew.EnableCharacter();
                group1Character.SetActive(false);

     
                SelectedCharacterIcon.GetComponent<UISprite>().enabled = true;
                RotatedCharacterIcon.GetComponent<UISprite>().enabled = true;
                RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = true;
               
                SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                SelectedStoreIcon.GetComponent<UISprite>().enabled = false;
                SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;


              
              
                RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = false;
                RotatedStoreIcon.GetComponent<UISprite>().enabled = false;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;

                RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;

                group2Upgrades.SetActive(true);
                group3Store.SetActive(true);
                group4Leaderboard.SetActive(true);
                group5Achivements.SetActive(true);
                group6Options.SetActive(true);
                //char profile check
                if (PlayerPrefs.GetString("SelectedChar") == "Bheem" && MainGameX.Instance.ProfileInfo.CurrentRunner() == 0) {
                    mainmenuNew.charscript.BtnLeft.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnRight.gameObject.SetActive(true);
                    mainmenuNew.charscript.BtnSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnKSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.kaliChar.gameObject.SetActive(false);
                    mainmenuNew.charscript.rajuChar.gameObject.SetActive(false);
                    mainmenuNew.charscript.chotaChar.gameObject.SetActive(true);
                    MainmenuWidgetTests.ToggleKaliyaPlayerProfile(false);
                    MainmenuWidgetTests.ToggleRajuPlayerProfile(false);
                    MainmenuWidgetTests.ToggleChotaBheemPlayerProfile(true);
                } else if (PlayerPrefs.GetString("SelectedChar") == "Kalia" && MainGameX.Instance.ProfileInfo.CurrentRunner() == 1) {
                    mainmenuNew.charscript.BtnLeft.gameObject.SetActive(true);
                    mainmenuNew.charscript.BtnRight.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnKSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.kaliChar.gameObject.SetActive(true);
                    mainmenuNew.charscript.rajuChar.gameObject.SetActive(false);
                    mainmenuNew.charscript.chotaChar.gameObject.SetActive(false);
                    MainmenuWidgetTests.ToggleKaliyaPlayerProfile(true);
                    MainmenuWidgetTests.ToggleRajuPlayerProfile(false);
                    MainmenuWidgetTests.ToggleChotaBheemPlayerProfile(false);
                } else if (PlayerPrefs.GetString("SelectedChar") == "Raju" && MainGameX.Instance.ProfileInfo.CurrentRunner() == 2) {
                    mainmenuNew.charscript.BtnLeft.gameObject.SetActive(true);
                    mainmenuNew.charscript.BtnRight.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnKSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.BtnRajuSelect.gameObject.SetActive(false);
                    mainmenuNew.charscript.rajuChar.gameObject.SetActive(true);
                    mainmenuNew.charscript.kaliChar.gameObject.SetActive(false);
                    mainmenuNew.charscript.chotaChar.gameObject.SetActive(false);
                    MainmenuWidgetTests.ToggleRajuPlayerProfile(true);
                    MainmenuWidgetTests.ToggleKaliyaPlayerProfile(false);
                    MainmenuWidgetTests.ToggleChotaBheemPlayerProfile(false);
                } else {
                    if (mainmenuNew.charscript.BtnKSelect.gameObject.activeSelf || mainmenuNew.charscript.BtnRajuSelect.gameObject.activeSelf) {
                        mainmenuNew.charscript.chotaChar.gameObject.SetActive(false);
                    }
                    Debug.LogError("Unable to choose character! registry values might be currepted!");
                }
                // State and panel are set again after the profile has been chosen, so they match
                // the tab whichever branch ran above.
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Player;
                mainmenuNew.EnableCharacter();
                break;

            // Same tab rule as Store, applied to the leaderboard group and its icons.
            case MenuHomeDef.ButtonTypes.BtnLeadeboards:
                mainmenuNew.scr_testCode.state = MainMenuCenterPoint.screenstate.Leaderboard;
                mainmenuNew.EnableLeaderboard();
                group4Leaderboard.SetActive(false);
                SelectedLeaderboardIcon.GetComponent<UISprite>().enabled = true;
                RotatedLeaderboardIcon.GetComponent<UISprite>().enabled = true;
                RotatedLeaderboardIcon.GetComponent<TweenRotation>().enabled = true;

                SelectedCharacterIcon.GetComponent<UISprite>().enabled = false;
                SelectedCAchivementsIcon.GetComponent<UISprite>().enabled = false;
                SelectedOptionsIcon.GetComponent<UISprite>().enabled = false;
                SelectedStoreIcon.GetComponent<UISprite>().enabled = false;
                SelectedUpgradesIcon.GetComponent<UISprite>().enabled = false;

                RotatedUpgradesIcon.GetComponent<UISprite>().enabled = false;
                RotatedAchivementsIcon.GetComponent<UISprite>().enabled = false;
                RotatedCharacterIcon.GetComponent<UISprite>().enabled = false;
                RotatedStoreIcon.GetComponent<UISprite>().enabled = false;
                RotatedOptionsIcon.GetComponent<UISprite>().enabled = false;

                RotatedUpgradesIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedAchivementsIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedCharacterIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedStoreIcon.GetComponent<TweenRotation>().enabled = false;
                RotatedOptionsIcon.GetComponent<TweenRotation>().enabled = false;



                group1Character.SetActive(true);
                group2Upgrades.SetActive(true);
                group3Store.SetActive(true);
                group6Options.SetActive(true);
                break;

            // Achievements opens the list, as the character screen's button does. Revive and
            // BackHighScore are accepted and do nothing. Only unlisted button types reach the
            // error in the default case.
            case MenuHomeDef.ButtonTypes.BtnAchievements:
                MainMenu.EnableAchievementsScreen(true);
                break;
            // Shows the result screen through the main menu and changes nothing in the tab groups.
            case MenuHomeDef.ButtonTypes.BtnGameResult:

                MainMenu.ShowGameResult(true);
                break;

            // Application.Quit ends the player on device builds; in the editor it has no effect.
            case MenuHomeDef.ButtonTypes.BtnQuit:
                UnityEngine.Application.Quit();
                break;

            // Only sets the flag; nothing in this class reads it or sets it back to false.
            case MenuHomeDef.ButtonTypes.BtnEmpty:
                isClickedMenu = true;
                break;

            case MenuHomeDef.ButtonTypes.BtnRevive:
                break;

            // Leaves the result screen for the menu: shows the ad, parks the revive panel, slides
            // the result panel to local y 1600, reactivates the character and leaderboard panels,
            // shows the main menu, then calls DisableGameResult.
            case MenuHomeDef.ButtonTypes.BtnGameResultMainMenu:
                GoogleMobileAdsDemoScript.ref_GoogleMobileAd.ShowAdmob();
                MainMenu.panelReviveingame.gameObject.transform.localPosition = new Vector3(0, 1600, 0);
                // TweenPosition.Begin animates over one second, so the result panel is still
                // moving when the main menu is shown on the next line.
                TweenPosition.Begin(MainMenu.panelGameResultingame.gameObject, 1f, new Vector3(0f, 1600, 0f));
                MainMenu.panelCharacter.gameObject.SetActive(true);
                MainMenu.panelLeaderboards.gameObject.SetActive(true);
                MainMenu.ShowMainMenu(true);
                MainMenu.DisableGameResult(false);
                break;

            case MenuHomeDef.ButtonTypes.BtnBackHighScore:
                break;

            // Error is called with "Unknown Widget" for any ButtonType that has no case above.
            default:
                Error("Unknown Widget");
                break;
        }
    }
}
}
