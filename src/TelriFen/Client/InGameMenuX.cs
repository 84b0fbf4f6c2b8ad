/*
 * Handles clicks on in-game menu buttons by switching on the ButtonType in its InGameMenuDef.
 * Resume, restart and main menu drive GameScreen and MainPauseGame and tween PanelInGameMenu to y
 * 1600. The music and sound buttons flip a 0/1 setting and show or hide the matching tick marks in
 * both the main menu and the pause menu. The share button posts to Facebook through the
 * InteractiveConsole on the same GameObject. OnInitEnd finds that console and the button, and
 * OnPostInit must supply Parent and GameScreen before OnClick uses them.
 */
using UnityEngine;
using TelriFen;

namespace TelriFen.Client
{
	public class InGameMenuX : GameComponentX
	{
        public GameObject gamepalyMenupanel;
        public GameScreenX GameScreen;
        public UIButton UIButton;
        public UIPanel Parent;
        public InteractiveConsole fbint;
        public string score = string.Empty;
        GameObject pauseMenuMusicTick;
        GameObject pauseMenuSFXTick;
        private float val;

        /// <summary>
        /// Keeps only the definition; scene objects are looked up later, in OnInitEnd.
        /// </summary>
        public InGameMenuX(InGameMenuScript script)
        {
            Def = script.InGameMenuDef;
        }

        public InGameMenuDef Def { get; private set; }

        public override void OnInitEnd()
        {
            // The share case of OnClick calls through fbint, so this GameObject needs an
            // InteractiveConsole.
            fbint = GameObject.GetComponent<InteractiveConsole>();
            base.OnInitEnd();
            // GameObject.Find returns null when no active object has this name.
            gamepalyMenupanel=GameObject.Find("Anchor - CenterRevive");
            UIButton = ComponentScript.GetComponentRequired<UIButton>();
        }
        /// <summary>
        /// The resume, restart and main-menu cases use the GameScreen set here, so this must run
        /// before those clicks.
        /// </summary>
        public void OnPostInit(UIPanel parent,GameScreenX screen)
        {
            Parent = parent;
            GameScreen = screen;
        }

        public void TickMarksInit()
        {
            // Each tick mark is the "sbPlus" child under the main menu's BtnMusic or BtnSound
            // button.
            pauseMenuMusicTick = PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild("BtnMusic").transform.FindChild("sbPlus").gameObject;
            pauseMenuSFXTick = PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild("BtnSound").transform.FindChild("sbPlus").gameObject;
            if (pauseMenuMusicTick == null || pauseMenuSFXTick == null)
            {
                Debug.LogError("Toggle tickmarks are null at " + GetType().Name);
            }
            Debug.Log(pauseMenuMusicTick.name);
            Debug.Log(pauseMenuSFXTick.name);
        }
        public void OnClick()
        {
            // Called for every button, including those whose case does nothing else.
            RevivePanelScript.Resumeanimaiton();
            switch (Def.ButtonType)
            {
                case InGameMenuDef.ButtonTypes.BtnResume:
                  // Resume is the only case that sets mainpauseGame to true; restart, main menu
                  // and share set it to false.
                  MainPauseGame.Instance.mainpauseGame=true;
                    
                    // After a game over, resume restarts the game instead of unpausing it.
                    if (MainGameX.Instance.IsGameOver)
                    {
                        GameScreen.RestartGame();
                    }
                    else
                    {
                        MainPauseGame.Instance.StartGame();
                        GameScreen.PauseGame(false);
                        GameScreen.ShowWaitScreen(true);
                    }
                    
                    PaneManagerX.Instance.MainMenu.panelCharacter.gameObject.SetActive(true);
                    PaneManagerX.Instance.MainMenu.panelLeaderboards.gameObject.SetActive(true);
                    // Tweens the menu panel to y 1600 over one second while keeping it active,
                    // then disables its UIBouncer.
                    TweenPosition.Begin(GameScreen.PanelInGameMenu.gameObject, 1f, new Vector3(0f, 1600f, 0f)); // creates nw vector 3 to set the pos of the objs
                    GameScreen.PanelInGameMenu.gameObject.GetComponent<UIBouncer>().enabled = false;
                    GameScreen.PanelInGameMenu.gameObject.SetActive(true);
                    GameScreenX.objLaddoobooster.SetActive(true);
                    GameScreenX.objLifebooster.SetActive(true);
                    break;

                case InGameMenuDef.ButtonTypes.BtnRestart:
                    MainPauseGame.Instance.mainpauseGame = false;
                    GameScreen.RestartGame();
                    break;

                case InGameMenuDef.ButtonTypes.BtnMainMenu:
                    // The main menu's own lookup finds the anchor even while it is inactive.
                    PaneManagerX.Instance.MainMenu.panelcancelReviveReplay.gameObject.SetActive(true);
                    PaneManagerX.Instance.MainMenu.panelCharacter.gameObject.SetActive(true);
                    PaneManagerX.Instance.MainMenu.panelLeaderboards.gameObject.SetActive(true);
                    MainPauseGame.Instance.mainpauseGame = false;
                    TweenPosition.Begin(GameScreen.PanelInGameMenu.gameObject, 1f, new Vector3(0f, 1600f, 0f));
                    GameScreen.PanelInGameMenu.gameObject.SetActive(true);
                    GameScreen.PanelInGameMenu.gameObject.GetComponent<UIBouncer>().enabled = false;
                    // A missing PluginManager only logs an error; the return to the main menu
                    // still happens.
                    if (PluginManager.Instance != null)
                    {
                        PluginManager.Instance.OnGameOver();
                    }
                    else
                    {
                        Debug.LogError("Plugin Manger's Instace is NULL!");
                    }
					GameScreen.ShowMainMenuFromPause();
                    break;
                // Continue, run again and revive skip do nothing beyond the resume animation call.
                // BtnFBConnet has no case and falls through to default.
                case InGameMenuDef.ButtonTypes.BtnContinue:
                    break;
                case InGameMenuDef.ButtonTypes.BtnRunAgain:
                    break;

                case InGameMenuDef.ButtonTypes.BtnPosttoFacebook: //share button -- FB Post
                    MainPauseGame.Instance.mainpauseGame = false;
                    Debug.Log(MainGameX.Instance.GetScore().ToString());

                    // When not logged in, login starts, and the feed is posted only if IsLoggedIn
                    // is already true when CallFBLogin returns; otherwise this click sends no
                    // post.
                    if (!FB.IsLoggedIn)
                    {
                        fbint.CallFBLogin();
                        
                        if (FB.IsLoggedIn)
                        {
                            
                            fbint.CallFBFeed();
                        }
                       
                    }
                    else if (FB.IsLoggedIn)
                    {
                        
                        fbint.CallFBFeed();
                    }


                    break;

                case InGameMenuDef.ButtonTypes.BtnReviveSkip:
                    break;

                case InGameMenuDef.ButtonTypes.BtnMusic:
                    // Music switches only between 0 and 1. Any other value is left as it is, and
                    // setVolume runs in every case.
                    if (MainGameX.Instance.UserSettingsInfo.Music == 0)
                    {
                        MainGameX.Instance.UserSettingsInfo.Music = 1;
                        PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild("BtnMusic").transform.FindChild("sbPlus").gameObject.SetActive(true);
                        PaneManagerX.Instance.GameScreen.pauseMusic.transform.FindChild("sbPlus").gameObject.SetActive(true);
                        Debug.Log("Music TurndOn");
                    }
                    else if (MainGameX.Instance.UserSettingsInfo.Music == 1)
                    {
                        MainGameX.Instance.UserSettingsInfo.Music = 0;
                        PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild("BtnMusic").transform.FindChild("sbPlus").gameObject.SetActive(false);
                        PaneManagerX.Instance.GameScreen.pauseMusic.transform.FindChild("sbPlus").gameObject.SetActive(false);
                        Debug.Log("Music TurndOff");
                    }
                    MainGameX.Instance.setVolume();
                    break;
                case InGameMenuDef.ButtonTypes.BtnSfx:
                    // Unlike music, the sound choice is not written to UserSettingsInfo here; it
                    // goes to setSound as val. If Sound is neither 0 nor 1, it is applied unchanged.
                    val = MainGameX.Instance.UserSettingsInfo.Sound;
                    if (MainGameX.Instance.UserSettingsInfo.Sound == 0)
                    {
                        val = 1;
                        PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild("BtnSound").transform.FindChild("sbPlus").gameObject.SetActive(true);
                        PaneManagerX.Instance.GameScreen.pauseSFX.transform.FindChild("sbPlus").gameObject.SetActive(true);
                    }
                    else if (MainGameX.Instance.UserSettingsInfo.Sound == 1)
                    {
                        val = 0;
                        PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild("BtnSound").transform.FindChild("sbPlus").gameObject.SetActive(false);
                        PaneManagerX.Instance.GameScreen.pauseSFX.transform.FindChild("sbPlus").gameObject.SetActive(false);
                    }
                    // Example: Sound 0 gives val 1 and shows both sound ticks.
                    MainGameX.Instance.setSound(val);
                    break;
                    
                default:
                    Error("Unknown Widget");
                    break;
            }


        }
	}
}
