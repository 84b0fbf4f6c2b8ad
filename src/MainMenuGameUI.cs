/*
 * Keeps the in-game copy of the menu's panel references. Start records the resting positions of
 * four central panels and resets state to None. Each frame, Update hides the life-saver and
 * laddoo-saver objects while their saved PlayerPrefs value is 0, which is also what GetInt returns
 * for a missing key. CharacterScreenColliders turns clicking on or off for the character panel's
 * buttons.
 */
using UnityEngine;
using TelriFen.Client;

public class MainMenuGameUI : MonoBehaviour
{
    public GameObject[] buttons;
    private bool m_IsActivated;
    RaycastHit rayhit;
    Ray ray;
    public Camera camera;
    public bool isOpen;
    public enum screenstate
    {
        CharacterSelecton,
        Store,
        Leaderboard,
        Options,
        Player,
        Credits,
        Upgrades,
        Achievements,
        Quit,
        None
    }
    public screenstate state;

    private MainMenuScript mainmenuScript;
    private TelriFen.Client.MainMenuX mainmenu;
    public UIPanel leaderboard, store, optionsCentralPanel, characterCentralPanel, creditsCentralPanel, UpgradesCentralPanel;
    public UIPanel achievementsCentralPanel;
    public UIPanel reviveCentralPanel;
    public UIPanel gameResultCentralPanel;
    public UIAnchor TutorialButton;
    /// <summary>
    /// Resting local positions of four panels, captured once in Start; unlike the ring menu script,
    /// these are private.
    /// </summary>
    Vector3 leaderboardInitialPos;
    Vector3 creditsPanelInitialPos;
    Vector3 upgradesPanelInitialPos;
    Vector3 characterPanelInitialPos;
    public Quit quitpanl;
    public GameObject objLifeSaver;
    public GameObject objLaddooSaver;

    void Start()
    {
        TutorialButton.gameObject.SetActive(true);
        leaderboardInitialPos = leaderboard.transform.localPosition;
        creditsPanelInitialPos = creditsCentralPanel.transform.localPosition;
        upgradesPanelInitialPos = UpgradesCentralPanel.transform.localPosition;
        characterPanelInitialPos = characterCentralPanel.transform.localPosition;
        state = screenstate.None;
    }
    private void SetTickMarksforOptions()
    {
        // Looks the music button up among the direct children of the options music panel and
        // refreshes its stored option value.
        OptionsScript options = PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild("BtnMusic").GetComponent<OptionsScript>();
        options.Options.SetValue();
    }
    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("LifeSaver") == 0)
        {
            objLifeSaver.SetActive(false);
        }
        if (PlayerPrefs.GetInt("LaddooSever") == 0)
        {
            objLaddooSaver.SetActive(false);
        }
    }
    /// <summary>
    /// Enables or disables the box colliders of the achievements and upgrades buttons, including
    /// their Kalia variants, so those buttons can or cannot be clicked; each named child must exist
    /// and carry a BoxCollider.
    /// </summary>
    public void CharacterScreenColliders(bool show)
    {
        characterCentralPanel.transform.Find("BtnAchievements").GetComponent<BoxCollider>().enabled = show;
        characterCentralPanel.transform.Find("BtnUpgrades").GetComponent<BoxCollider>().enabled = show;
        characterCentralPanel.transform.Find("BtnAchievementsKalia").GetComponent<BoxCollider>().enabled = show;
        characterCentralPanel.transform.Find("BtnUpgradesKalia").GetComponent<BoxCollider>().enabled = show;

    }
    private bool trigger;
    private bool shake;
}
