/*
 * Binds a MenuHomeDef to a MenuHomeX kept in MenuHome and handles clicks on a home-menu button.
 * OnClick starts the game, passes MenuHome the MainMenuNew on this GameObject together with
 * scrClassmate, and then changes panels according to MenuHomeDef.ButtonType. Only
 * BtnGameResultMainMenu and BtnPlay have extra steps; other button types stop after
 * MenuHome.OnClick.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class MenuHomeScript : GameComponentScriptBase
{
    public MenuHomeDef MenuHomeDef;
    public MenuHomeX MenuHome;
    private MainMenuNew MenuNew;
	public GameObject scrClassmate;
	public UIPanel Menupanel;
	public UIPanel Taptoplaypanel;
	public UIPanel Resultpanel;
	public UIPanel Revivepanel;
	public UIPanel CharacterPanel;
	public UIPanel LeaderBoardPanel;
	public UIPanel Storepanel;
	public UIPanel Upgradespanel;
	public GameObject Centralpanal;
	public override GameComponentDef GameComponentDef
    {
        get { return MenuHomeDef; }
    }

    public override GameComponentX CreateGameComponent(EntityX entity)
    {
        return MenuHome = new MenuHomeX(this);
    }

    public override GameComponentParams CreateComponentParams(EntityParams parentParams)
    {
        return CreateComponentParams<MenuHomeParams>(parentParams);
    }

    public override GameComponentX GameComponent
    {
        get { return MenuHome; }
    }

    public void OnClick()
    {
        MainPauseGame.Instance.StartGame();

        // Looked up on every click. If this GameObject has no MainMenuNew, the null is passed on
        // as it is.
        MenuNew = gameObject.GetComponent<MainMenuNew>();
        MenuHome.OnClick(MenuNew, scrClassmate);
        switch (MenuHomeDef.ButtonType)
        {
            // Shows an ad and activates the revive, central, menu and tap-to-play panels. It then
            // calls StartBouce on the result and revive bouncers after disabling them, and tweens
            // both panels to local (0, 1600, 0) over 1 second.
            case MenuHomeDef.ButtonTypes.BtnGameResultMainMenu:
				GoogleMobileAdsDemoScript.ref_GoogleMobileAd.ShowAdmob();
				Revivepanel.gameObject.SetActive(true);

				Debug.Log("BtnGameResultMainMenu");
				Centralpanal.SetActive(true);
				Menupanel.gameObject.SetActive(true);
				Taptoplaypanel.gameObject.SetActive(true);
				Resultpanel.gameObject.GetComponent<UIBouncer>().enabled = false;
				Resultpanel.gameObject.GetComponent<UIBouncer>().StartBouce();
				
				Revivepanel.gameObject.GetComponent<UIBouncer>().enabled = false;
				Revivepanel.gameObject.GetComponent<UIBouncer>().StartBouce();
				
				TweenPosition.Begin(Revivepanel.gameObject,1f,new Vector3(0,1600f,0));
				TweenPosition.Begin(Resultpanel.gameObject,1f,new Vector3(0,1600f,0));
                break;
            // Only the tap-to-play panel is activated, and only the result panel is bounced and
            // tweened away; the revive panel is left as it is.
            case MenuHomeDef.ButtonTypes.BtnPlay:
				Taptoplaypanel.gameObject.SetActive(true);
				Resultpanel.gameObject.GetComponent<UIBouncer>().enabled = false;
				Resultpanel.gameObject.GetComponent<UIBouncer>().StartBouce();

				TweenPosition.Begin(Resultpanel.gameObject,1f,new Vector3(0,1600f,0));
                break;
        }
    }

    public void Update()
    {
    }  
}
