/*
 * Drives one options-menu widget, whose behaviour is chosen by Def.OptionType from the
 * constructor. OnInitEnd takes the slider and console components from the widget's own GameObject,
 * and OnPostInit syncs the on-markers and stores the parent panel and main menu. Clicks toggle
 * music or sound between 0 and 1, open the options or credits screens, show a rate popup or run a
 * Facebook login, while slider moves set fractional levels. All widgets share the settings on
 * MainGameX.Instance.UserSettingsInfo and reach the markers through
 * PaneManagerX.Instance.MainMenu.
 */
using UnityEngine;
using Facebook.Unity;
using Facebook.MiniJSON;
using Facebook.Unity.Canvas;

namespace TelriFen.Client
{
  public class OptionsX : GameComponentX
  {

    public OptionsDef Def { get; private set; }

    public MainMenuX MainMenu;
    public UIPanel Parent;
    public UISlider Slider;

    public InteractiveConsole fbint;

    public string ratetext;

    private float val;

    public OptionsX (OptionsScript script)
    {		
      Def = script.OptionsDef;		
    }

    public override void OnInitEnd ()
    {

      // GetComponent gives null when the widget lacks these components; Slider is read only by
      // OnSliderChange and fbint only by the Facebook button.
      Slider = GameObject.GetComponent<UISlider> ();
      fbint = GameObject.GetComponent<InteractiveConsole> ();
      base.OnInitEnd ();

    }

    public void OnPostInit (UIPanel parent, MainMenuX mainmenu)
    {


      // SetValue reaches the markers through PaneManagerX.Instance.MainMenu, not the MainMenu
      // field, so calling it before the fields are assigned works, but the pane manager's MainMenu
      // must already be set.
      SetValue ();
      Parent = parent;
      MainMenu = mainmenu;
    }

    /// <summary>
    /// Shows the "sbPlus" marker when the saved setting factor equals 1 and hides it otherwise.
    /// </summary>
    public void SetValue ()
    {
        // The test is exact, so a slider-set factor such as 0.999 hides the marker just as 0 does.
        if (MainGameX.Instance.UserSettingsInfo.ReadMusicFactor () == 1.0f) {
          PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild ("BtnMusic").transform.FindChild ("sbPlus").gameObject.SetActive (true);


        } else {
          PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild ("BtnMusic").transform.FindChild ("sbPlus").gameObject.SetActive (false);


        }

        if (MainGameX.Instance.UserSettingsInfo.ReadSoundFactor () == 1.0f) {
          PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild ("BtnSound").transform.FindChild ("sbPlus").gameObject.SetActive (true);

        } else {
          PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild ("BtnSound").transform.FindChild ("sbPlus").gameObject.SetActive (false);


        }



    }
    #region User Interaction
    public void OnClick ()
    {
      // OptUnknown and OptTutorial have no case, so such widgets do nothing when clicked.
      switch (Def.OptionType) {
      case OptionsDef.OptionsType.BtnMainMenu:
        MainMenu.ShowOptions (true);
        break;
      case OptionsDef.OptionsType.BtnCredits:
        Debug.Log ("BtnCredits      ......");
        MainMenu.EnableCreditsScreen (true);
        break;
      case OptionsDef.OptionsType.BtnHelp:
        AndroidRateUsPopUp ratepopup = AndroidRateUsPopUp.Create ("Like our game ! Please Rate US", ratetext, "https://play.google.com/store/apps/details?id=com.example.laddoorunner");
        ratepopup.addEventListener ("complete", OnRatePopUpClose);
        Debug.Log ("Implement Help window!");


        break;
      case OptionsDef.OptionsType.OptSound:
        val = MainGameX.Instance.UserSettingsInfo.Sound;
        // Toggle rule: 0 becomes 1 and 1 becomes 0; a fractional value such as 0.4 matches neither
        // branch and stays 0.4.
        if (MainGameX.Instance.UserSettingsInfo.Sound == 0.0f) {
          val = 1.0f;
          MainGameX.Instance.UserSettingsInfo.Sound = 1.0f;

          PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild ("BtnSound").transform.FindChild ("sbPlus").gameObject.SetActive (true);




        } else {
          if (MainGameX.Instance.UserSettingsInfo.Sound == 1.0f) {
            val = 0.0f;
            MainGameX.Instance.UserSettingsInfo.Sound = val;
            PaneManagerX.Instance.MainMenu.panelSound.transform.FindChild ("BtnSound").transform.FindChild ("sbPlus").gameObject.SetActive (false);

          }

        }
        // val is the unchanged setting when Sound was neither 0 nor 1, so it is applied again.
        MainGameX.Instance.setSound (val);
        break;
      case OptionsDef.OptionsType.BtnTutorial:
        break;
      case OptionsDef.OptionsType.OptMusic:

        // Same 0/1 toggle as sound, but the value lives in Music and setVolume, taking no
        // argument, applies it.
        if (MainGameX.Instance.UserSettingsInfo.Music == 0.0f) {

          MainGameX.Instance.UserSettingsInfo.Music = 1.0f; 

          PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild ("BtnMusic").transform.FindChild ("sbPlus").gameObject.SetActive (true);
          Transform child = PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild ("BtnMusic").transform.FindChild ("sbPlus");


        } else {
          if (MainGameX.Instance.UserSettingsInfo.Music == 1.0f) {

            MainGameX.Instance.UserSettingsInfo.Music = 0.0f;
            PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild ("BtnMusic").transform.FindChild ("sbPlus").gameObject.SetActive (false);


          }

        }
        MainGameX.Instance.setVolume ();
        break;



      case OptionsDef.OptionsType.BtnFBConnet:
        // The selector opens on this click only if FB.IsLoggedIn already reads true right after
        // CallFBLogin returns; otherwise a later click takes the else branch.
        if (!(FB.IsLoggedIn)) {

          fbint.CallFBLogin ();
          if (FB.IsLoggedIn) {
            fbint.CallAppRequestAsFriendSelector ();
          }


        } else {
          if ((FB.IsLoggedIn)) {
            fbint.CallAppRequestAsFriendSelector ();
          }

        }
        Debug.Log ("FB connect");
        break;




      }


    }

    private void OnRatePopUpClose (CEvent e)
    {

      (e.dispatcher as AndroidRateUsPopUp).removeEventListener ("complete", OnRatePopUpClose);

    }
    /// <summary>
    /// Copies the slider position straight into the setting, so Music and Sound can hold values
    /// between 0 and 1, and applies and saves it as the toggles do.
    /// </summary>
    public void OnSliderChange ()
    {

      switch (Def.OptionType) {
      case OptionsDef.OptionsType.OptMusic:

        // Music is written to the setting before setVolume reads it; for sound the level goes only
        // to setSound, and this method never writes UserSettingsInfo.Sound.
        MainGameX.Instance.UserSettingsInfo.Music = Slider.sliderValue;
        MainGameX.Instance.setVolume ();
        break;
      case OptionsDef.OptionsType.OptSound:
        MainGameX.Instance.setSound (Slider.sliderValue);
        break;

      }




    }


  }

  #endregion



}//NameSpace
