/*
 * Handles the revive prompt's buttons, chosen by Def.ButtonType. Paying with laddoos deducts the
 * current cost from the overall total, saves the profile, resumes the run and doubles the cost,
 * which is shared across instances through the ResetCost player pref. With too few laddoos the
 * store opens instead, and skipping ends the game; both reset the cost to 200.
 */
using TelriFen;

using UnityEngine;

namespace TelriFen.Client
{
  public class ReviveX : GameComponentX
  {
    public ReviveDef Def { get; private set; }

    public MainMenuX MainMenu;
    public static bool reviv=false;
    private UIPanel panelParent;
    private GameScreenX gm;
    public static bool hurdle;
    public RevivePanelScript script;
    public int score;
    public int revivecost=200;
    private int TotalLaddos;
    private GameObject AdmobAdds;
    public GoogleMobileAdsDemoScript  adscript;

    public ReviveX (ReviveScript script)
    {		
      Def = script.ReviveDef;		
    }

    public void OnEnable (ReviveScript script)
    {

    }

    public override void OnInitEnd ()
    {
      base.OnInitEnd ();
    }

    public void OnPostInit (UIPanel parent, MainMenuX mainmenu)
    {
      panelParent = parent;
      MainMenu = mainmenu;
    }

    #region OnClick
    public void OnClick ()
    {

      switch (Def.ButtonType) {
      case ReviveDef.ButtonTypes.BtnReviveByLaddoo:
        
        // The field starts at 200, so the first click saves 200; after a revive it holds the
        // doubled value and reads it back from the pref, which another instance may have reset.
        // Example: pay 200, cost becomes 400; next time a total of 350 fails and the cost returns
        // to 200.
        if(revivecost==200)
        {
          revivecost=200;
          PlayerPrefs.SetInt("ResetCost", revivecost);
        }
        else
        {
          revivecost=PlayerPrefs.GetInt("ResetCost");

        }

        if (MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall () >= revivecost) {
          TotalLaddos= MainGameX.Instance.ProfileInfo.GetTotalLaddoosOverall ();
          MainGameX.Instance.ProfileInfo.SetLaddooCount (TotalLaddos, false);
          TotalLaddos -= revivecost;
          MainGameX.Instance.ProfileInfo.SetLaddooCount (TotalLaddos,true);
          MainGameX.Instance.ProfileInfo.WriteProfileInfo ();
          GameScreenX.adscript.HideAdmobBanner();
          revivecost*=2;
          Show (false);
          ControllerX.OnRevive ();
          MainGameX.Instance.IsGameRunning = true;
          // Static, so other code can read this flag without a ReviveX reference.
          hurdle = true;
          LadduCollectionTests.Instance.ShowUI();
          PlayerPrefs.SetInt("ResetCost", revivecost);
          MainGameX.Instance.Human.IsLifeSaverAttached = true;
          MainGameX.Instance.Human.IsLifeSaverFinish =true;
          GameScreenX.objLaddoobooster.SetActive(true);
          GameScreenX.objLifebooster.SetActive(true);
          // Both branches park the panel at y 1600 and restart its bouncer with the component
          // disabled.
          MainMenu.panelReviveingame.gameObject.transform.localPosition=new UnityEngine.Vector3(0.0f,1600,0.0f);
          MainMenu.panelReviveingame.gameObject.GetComponent<UIBouncer>().enabled = false;
          MainMenu.panelReviveingame.gameObject.GetComponent<UIBouncer>().StartBouce();
        
        }
        else
        {
          MainMenu.panelReviveingame.gameObject.transform.localPosition=new UnityEngine.Vector3(0.0f,1600,0.0f);
          MainMenu.panelReviveingame.gameObject.GetComponent<UIBouncer>().enabled = false;
          MainMenu.panelReviveingame.gameObject.GetComponent<UIBouncer>().StartBouce();
          PaneManagerX.Instance.EnablestoreFromRevive();
          revivecost=200;
          PlayerPrefs.SetInt("ResetCost",revivecost);
          Debug.Log("not enough ladoos");
        }
        break;
        
      case ReviveDef.ButtonTypes.BtnReviveByVideo:

        break;
        
      case ReviveDef.ButtonTypes.BtnReviveSkip:
        PlayerPrefs.SetInt("ResetCost", 200);
        MainGameX.Instance.SetGameOver(true);
        PluginManager.Instance.OnGameOver();
        MainMenu.DisableRevive(false);
        break;
      default:
        // BtnGoToGameResult has no case of its own and ends up here.
        Error("Unknown Widget");
        break;
      }
    }        
    #endregion

    public void Show (bool show)
    {
      panelParent.gameObject.SetActive (show);
    }
  }

}//namespace
