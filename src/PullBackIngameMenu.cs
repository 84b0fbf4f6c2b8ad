/*
 * Handles the Escape key during play. When an in-game menu script is assigned, it shows an ad,
 * runs that menu's click, hides the reload, main menu and both saver panels, and tweens the quit
 * panel to the origin. ResetRevive turns off the revive panel's bouncer and tweens that panel up
 * to y 1600.
 */
using Facebook.MiniJSON;
using UnityEngine;
using TelriFen;
using TelriFen.Client;
using KiiCorp.Cloud.Storage;
using KiiCorp.Cloud.Unity;
using KiiCorp.Cloud.Analytics;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;
	
public class PullBackIngameMenu : MonoBehaviour {
	public InGameMenuScript ingmemenuscript;
	public GameObject quitpanel, mainmenupanel,laddoosaver,lifesaver;
    void Start () {
        
	}
	   
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape))
	    {
			// With no menu script assigned, the key press does nothing here.
			if(ingmemenuscript)
			{
	        GoogleMobileAdsDemoScript.ref_GoogleMobileAd.ShowAdmob();
			ingmemenuscript.OnClick();
            GameScreenX.reloadPanel.SetActive(false);
	        TweenPosition.Begin(quitpanel.gameObject, 1, new Vector3(0, 0, 0));
			mainmenupanel.gameObject.SetActive(false);
			laddoosaver.SetActive(false);
			lifesaver.SetActive(false);
				}
	     }
    }
    private void ResetRevive()
    {
        GameObject revivepnl =  PaneManagerX.Instance.GameScreen.PanelInRevive.transform.FindChild("Anchor - Center").transform.FindChild("RevivePanel")
                .gameObject;
        revivepnl.GetComponent<UIBouncer>().enabled = false;
        TweenPosition.Begin(revivepnl.gameObject, 1, new Vector3(0, 1600, 0));
    }
}
