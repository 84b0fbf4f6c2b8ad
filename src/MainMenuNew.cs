/*
 * Switches a menu between seven central panels: store, options, character, leaderboard, credits,
 * achievements and upgrades. Start caches the MainMenuCenterPoint from MainmenuObject into
 * scr_testCode, and each panel-opening Enable method works through that shared reference. Each one
 * shows its own panel, then enables and calls StartBouce on that panel's UIBouncer. It tweens the
 * six other central panels to local (0, 1600, 0) over one second, calls StartBouce on their
 * bouncers and then disables them. The store, options and character routes also call
 * MenuHome.MainMenu on the MenuHomeScript of the same GameObject, and every route toggles the
 * CreditsLogicScript on panelCredits.
 */
using UnityEngine;
using System.Collections;

public class MainMenuNew : MonoBehaviour
{
    /// <summary>
    /// Panels set in the Inspector. panelCredits also carries the CreditsLogicScript: the credits
    /// route enables it and the other six routes disable it.
    /// </summary>
    public UIPanel panelStore;
    public UIPanel panelOptions;
    public UIPanel panelCharacter;
    public UIPanel panelAchievements;
    public UIPanel panelLeaderboards;
    public UIPanel panelMainmenu_old;
    public UIPanel panelCredits;
    public UIPanel panelUpgrades;

    /// <summary>
    /// Source of scr_testCode in Start. EnableMenuObject also switches this object on or off.
    /// </summary>
    public GameObject MainmenuObject;
    /// <summary>
    /// Overwritten in Start with the component found on MainmenuObject, so a value assigned in the
    /// Inspector does not survive. It holds the seven central panels that every route bounces and
    /// tweens, and the state field that some routes set.
    /// </summary>
    public MainMenuCenterPoint scr_testCode;

    public CharacterScript charscript;
    /// <summary>
    /// Both anchors are hidden by the store, options, character, leaderboard and upgrades routes.
    /// The achievements and credits routes leave them untouched.
    /// </summary>
    public UIAnchor anchorCenter;
    public UIAnchor anchorTopLeft;
    private void MouseEnter()
    {
    }
    void Start()
    {
        // GetComponent gives null if MainmenuObject has no MainMenuCenterPoint. Every Enable route
        // and EnableMenuObject dereference scr_testCode, so they must run after Start and with
        // that component present.
        scr_testCode = MainmenuObject.GetComponent<MainMenuCenterPoint>();
    }

    void Update()
    {
    }
    public void show()
    {

    }
    #region OPEN STORE
    public void EnableStorePanel()
    {
        StoreOpen(true);
    }
    /// <summary>
    /// show reaches only ShowStore. Hiding the anchors, disabling the credits logic, the bounces
    /// and the tweens all run the same for either value. The store is the target here, so it is not
    /// tweened while the other six move away.
    /// </summary>
    private void StoreOpen(bool show)
    {
        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
        
        // Needs a MenuHomeScript on this same GameObject whose MenuHome has already been created
        // by CreateGameComponent. Otherwise the chain dereferences null and throws.
        GetComponent<MenuHomeScript>().MenuHome.MainMenu.ShowStore(show);

        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        // The target panel's bouncer is enabled and left enabled, unlike the six bouncers handled
        // below.
        scr_testCode.store.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();

        // NGUI's TweenPosition.Begin moves each object's local position to the target over the
        // given duration. For example, a panel at (0, 0, 0) rises to (0, 1600, 0) within 1 second.
        // The list names the six central panels other than the store.
        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        // StartBouce is called on each of the six while its bouncer is still enabled.
        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        // Disabling a MonoBehaviour stops Unity's per-frame callbacks on it but does not undo the
        // StartBouce call made above. Keep this step after those calls.
        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;
    }
        
    /// <summary>
    /// Waits 0.1 seconds and then ends without doing anything else. StartCoroutine returns at the
    /// first yield, so the code in EnableUpgrades after the StartCoroutine call runs at once, not
    /// after the wait.
    /// </summary>
    IEnumerator OnAnimFinishedHandler()
    {
        yield return new WaitForSeconds(0.1f);
    }
    #endregion
    #region OPEN OPTIONS
    public void EnableOptionsPanel()
    {
        // Only the options, leaderboard, achievements and upgrades routes set state. The store,
        // character and credits routes leave it at whatever value it had before.
        scr_testCode.state = MainMenuCenterPoint.screenstate.Options;
        OptionsOpen(true);
        panelOptions.gameObject.SetActive(true);
    }
    /// <summary>
    /// Activates panelOptions for either value of show and passes show on to ShowOptions. The
    /// bounce and tween steps match StoreOpen, with the options panel as the target and the store
    /// among the six panels moved away.
    /// </summary>
    private void OptionsOpen(bool show)
    {
        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
        
        panelOptions.gameObject.SetActive(true);
        GetComponent<MenuHomeScript>().MenuHome.MainMenu.ShowOptions(show);

        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();

        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;
    }
    #endregion
    #region OPEN CHARACTER
    public void EnableCharacter()
    {
        
        CharacterOpen(true);
    }
    /// <summary>
    /// This still runs the whole CharacterOpen sequence. The character panel is deactivated, but
    /// its bouncer is enabled and bounced, and the other six panels are tweened away again.
    /// </summary>
    public void DisableCharacter()
    {
        CharacterOpen(false);
    }
    /// <summary>
    /// show decides both whether panelCharacter is active and what the character browser on
    /// MenuHome.MainMenu.Character receives. Every other step runs for either value.
    /// </summary>
    private void CharacterOpen(bool show)
    {
        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
        
        panelCharacter.gameObject.SetActive(show);
        // Like the store and options routes, this needs a MenuHomeScript with a created MenuHome
        // on this GameObject.
        GetComponent<MenuHomeScript>().MenuHome.MainMenu.Character.CharacterBrowser(show);

        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();

        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;

        // Hiding the anchors again at the end leaves them inactive even if a call made above
        // turned them back on.
        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
    }
    #endregion
    #region OPEN LEADERBOARD
    /// <summary>
    /// Sets state to Leaderboard before delegating to LeaderboardOpen, which lives in the
    /// LEADERBOARD region further down.
    /// </summary>
    public void EnableLeaderboard()
    {
        scr_testCode.state = MainMenuCenterPoint.screenstate.Leaderboard;
        LeaderboardOpen(true);
    }
    #endregion
    #region OPEN CREDITS
    /// <summary>
    /// The only route that enables CreditsLogicScript. It does not hide the anchors, does not set
    /// scr_testCode.state and does not call into MenuHome. The credits panel is the target, so it
    /// is bounced rather than tweened.
    /// </summary>
    public void EnableCredits()
    {
        panelCredits.gameObject.SetActive(true);
        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = true;

        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        // The six panels moved away are every central panel except credits. The same target, (0,
        // 1600, 0) over 1 second, is used as in the other routes.
        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();

        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
    }
    #endregion
    #region OPEN ACHIEVEMENTS
    /// <summary>
    /// Shows and bounces the achievements panel and slides the others away; the anchors are left
    /// as they are.
    /// </summary>
    public void EnableAchievements()
    {
        // The existing summary notes the anchors are left as they are. The panel is activated
        // directly, with no call into MenuHome.
        scr_testCode.state = MainMenuCenterPoint.screenstate.Achievements;

        panelAchievements.gameObject.SetActive(true);
        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();

        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;
    }
    #endregion
    #region OPEN UPGRADES
    /// <summary>
    /// This route works inline rather than through an Open helper. It hides the anchors first and
    /// starts OnAnimFinishedHandler alongside the panel work.
    /// </summary>
    public void EnableUpgrades()
    {

        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
            
        scr_testCode.state = MainMenuCenterPoint.screenstate.Upgrades;
        panelUpgrades.gameObject.SetActive(true);
        StartCoroutine(OnAnimFinishedHandler());

        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        // The upgrades panel is the target, so its bouncer stays enabled while the store,
        // leaderboard, achievements, character, options and credits panels are tweened and their
        // bouncers disabled.
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();

        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.leaderboard.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();

        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;

    }
    #endregion
    #region LEADERBOARD
    /// <summary>
    /// Activates panelLeaderboards for either value of show, and show is not passed anywhere else.
    /// The remaining steps mirror the other helpers, with the leaderboard as the panel that keeps
    /// its bouncer enabled.
    /// </summary>
    private void LeaderboardOpen(bool show)
    {
        anchorCenter.gameObject.SetActive(false);
        anchorTopLeft.gameObject.SetActive(false);
        
        panelLeaderboards.gameObject.SetActive(true);
        panelCredits.gameObject.GetComponent<CreditsLogicScript>().enabled = false;

        scr_testCode.leaderboard.GetComponent<UIBouncer>().enabled = true;
        scr_testCode.leaderboard.GetComponent<UIBouncer>().StartBouce();

        // Moves the six panels other than the leaderboard to local (0, 1600, 0) over 1 second.
        TweenPosition.Begin(scr_testCode.UpgradesCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.store.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.achievementsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.characterCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.optionsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));
        TweenPosition.Begin(scr_testCode.creditsCentralPanel.gameObject, 1f, new Vector3(0, 1600f, 0));

        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.store.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().StartBouce();
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().StartBouce();

        // Disabled only after the StartBouce calls above, the same order used by every route.
        scr_testCode.UpgradesCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.achievementsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.store.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.characterCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.optionsCentralPanel.GetComponent<UIBouncer>().enabled = false;
        scr_testCode.creditsCentralPanel.GetComponent<UIBouncer>().enabled = false;
    }
    /// <summary>
    /// CloseMainMenuTab on scr_testCode runs first for either value of show. Then panelMainmenu_old
    /// and MainmenuObject are both set to show, so passing false deactivates the object that holds
    /// scr_testCode.
    /// </summary>
    public void EnableMenuObject(bool show)
    {
        scr_testCode.CloseMainMenuTab();
        panelMainmenu_old.gameObject.SetActive(show);
        // GameObject.gameObject returns the object itself, so this toggles MainmenuObject
        // directly.
        MainmenuObject.gameObject.SetActive(show);
    }
    #endregion
}
