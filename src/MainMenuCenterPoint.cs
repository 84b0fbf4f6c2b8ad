/*
 * Drives the ring-shaped main menu. Start records where the central panels rest, sets up five
 * clips on the attached Animation and plays the startup clip. Each frame, Update hides the
 * life-saver and laddoo-saver objects when their saved counts are zero. On a left click it
 * raycasts from the assigned camera and acts on the name of the collider it hits. A hit on the
 * center spot opens or closes the ring or, when a section is showing, closes that section through
 * PaneManagerX. The public play methods let other scripts trigger the same clips, using the clip
 * states that Start cached.
 */
using UnityEngine;
using TelriFen.Client;

public class MainMenuCenterPoint : MonoBehaviour
{
    /// <summary>
    /// Per-section menu buttons, reached by fixed index below: 1 is options, 2 player, 3 store and
    /// 4 leaderboard, and each of these must carry a MainMenuNew component.
    /// </summary>
    public GameObject[] buttons;
    private bool m_IsActivated;
    RaycastHit rayhit;
	Ray ray;


	Animation m_MenuAnim;
	float m_StartTime;
	/// <summary>
	/// Clip states cached by Start from the Animation component; the public play methods use their
	/// names, so those methods rely on Start having run.
	/// </summary>
	AnimationState m_MenuOpen;
	AnimationState m_MenuClose;
	AnimationState m_MenuInit;
	AnimationState m_MenuSectionEnter;
	AnimationState m_MenuSectionExit;

    public Camera camera;
    /// <summary>
    /// True while the ring counts as open; center-spot clicks toggle it and OpenRingMenuFromPause
    /// sets it.
    /// </summary>
    public bool isOpen;

    public enum screenstate
    {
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
    /// <summary>
    /// The section currently shown; None means the ring itself is in front, which is the only state
    /// where a center click opens or closes the ring.
    /// </summary>
    public screenstate state;

    private MainMenuScript mainmenuScript;
    private TelriFen.Client.MainMenuX mainmenu;
    public UIPanel leaderboard, store, optionsCentralPanel, characterCentralPanel, creditsCentralPanel, UpgradesCentralPanel;
    public UIPanel achievementsCentralPanel;
    public UIPanel reviveCentralPanel;
    public UIPanel gameResultCentralPanel;
    public UIAnchor TutorialButton;
    public Vector3 leaderboardInitialPos;
    public Vector3 creditsPanelInitialPos;
    public Vector3 upgradesPanelInitialPos;
    public Vector3 characterPanelInitialPos;
    public Vector3 storePanelInitialPos;
    public Vector3 optionsPanelInitialPos;
    public Vector3 achievementPanelInitialPos;
    public Quit quitpanl;
    public GameObject objLifeSaver;
    public GameObject objLaddooSaver;

    void Start()
    {
        TutorialButton.gameObject.SetActive(true);
        // Capture each panel's editor-placed local position once, before anything moves it, so it
        // can be read back later through these public fields.
        leaderboardInitialPos = leaderboard.transform.localPosition;
        creditsPanelInitialPos = creditsCentralPanel.transform.localPosition;
        upgradesPanelInitialPos = UpgradesCentralPanel.transform.localPosition;
        characterPanelInitialPos = characterCentralPanel.transform.localPosition;
        storePanelInitialPos = store.transform.localPosition;
        optionsPanelInitialPos = optionsCentralPanel.transform.localPosition;
        achievementPanelInitialPos = achievementsCentralPanel.transform.localPosition;
        // The life-saver object starts hidden, and Update only ever hides it again.
        objLifeSaver.SetActive(false);
        m_MenuAnim = GetComponent<Animation>();
		// Stop whatever the Animation component would autoplay, so the startup clip chosen below
		// is the first one to run.
		if (m_MenuAnim)
		{
			m_MenuAnim.Stop();
		}
		
		// Every clip goes on layer 0 with unit speed and is rewound; since they share a layer, a
		// plain Play of one clip stops the others.
		m_MenuOpen = m_MenuAnim["MenuOpen"];
		m_MenuOpen.layer = 0;
		// The open and close clips play once and stop, like the ones below.
		m_MenuOpen.wrapMode = WrapMode.Once;
		m_MenuOpen.normalizedTime = 0.0f;
		m_MenuOpen.speed = 1.0f;
		
		m_MenuClose = m_MenuAnim["MenuClose"];
		m_MenuClose.layer = 0;
		m_MenuClose.wrapMode = WrapMode.Once;
		m_MenuClose.normalizedTime = 0.0f;
		m_MenuClose.speed = 1.0f;
		
		m_MenuInit = m_MenuAnim["MenuInit"];
		m_MenuInit.layer = 0;
		// Init and section clips play once and stop too.
		m_MenuInit.wrapMode = WrapMode.Once;
		m_MenuInit.normalizedTime = 0.0f;
		m_MenuInit.speed = 1.0f;
		
		m_MenuSectionEnter = m_MenuAnim["MenuSectionEnter"];
		m_MenuSectionEnter.layer = 0;
		m_MenuSectionEnter.wrapMode = WrapMode.Once;
		m_MenuSectionEnter.normalizedTime = 0.0f;
		m_MenuSectionEnter.speed = 1.0f;
		
		m_MenuSectionExit = m_MenuAnim["MenuSectionExit"];
		m_MenuSectionExit.layer = 0;
		m_MenuSectionExit.wrapMode = WrapMode.Once;
		m_MenuSectionExit.normalizedTime = 0.0f;
		m_MenuSectionExit.speed = 1.0f;
		
		m_StartTime = Time.time;

		// Play Start up Anim
		m_MenuAnim.Play(m_MenuInit.name);
        // Begin with no section open, so the first center click goes through the ring toggle.
        state = screenstate.None;
    }
    private void SetTickMarksforOptions()
    {
        // Looks the music button up by name among the direct children of the options music panel
        // and asks its options object to refresh its value.
        OptionsScript options = PaneManagerX.Instance.MainMenu.panelMusic.transform.FindChild("BtnMusic").GetComponent<OptionsScript>();
        options.Options.SetValue();
    }
    // Update is called once per frame
    void Update()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the object is hidden both when the
        // count is zero and when it was never saved; nothing in this method shows it again.
        if (PlayerPrefs.GetInt("LifeSaver") == 0)
        {
            objLifeSaver.SetActive(false);
        }
        if (PlayerPrefs.GetInt("LaddooSaver") == 0)
        {
            objLaddooSaver.SetActive(false);
        }
       
            if (Input.GetMouseButtonDown(0))
        {
            // Only the frame the left button goes down counts; the ray runs from the assigned
            // camera through the pointer, and the first collider hit decides the action by its
            // GameObject name.
            ray = camera.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out rayhit))
            {
				switch(rayhit.collider.name)
				{
                    case "SpotPointer":
                        
                        // Every center click plays the open-menu sound first, whichever branch
                        // runs after it.
                        MainGameX.Instance.AudioManager.PlaySound(PaneManagerX.Instance.ClipOpenMenu);
                        switch (state)
                        {
                        case screenstate.None:
                            // An enabled open clip is still playing, so a click during opening
                            // switches to the close clip and marks the ring closed.
                            if (m_MenuOpen.enabled)
                            {
                                if (m_MenuAnim)
                                {
                                    m_MenuAnim.Play(m_MenuClose.name);
                                }
                                TutorialButton.gameObject.SetActive(true);
                                isOpen = false;
							
                            }
                            else if (!isOpen)
                            {
                                // Ring closed and not animating: open it and hide the tutorial
                                // button, which stays visible only while the ring is closed.
                                if (m_MenuAnim)
                                {
                                    m_MenuAnim.Play(m_MenuOpen.name);
                                }
                                isOpen = true;
                                TutorialButton.gameObject.SetActive(false);
                            }
                            else
                            {
                                // Ring already open: show the tutorial button again and play the
                                // close clip.
                                TutorialButton.gameObject.SetActive(true);
                                if (m_MenuAnim)
                                {
                                    m_MenuAnim.Play(m_MenuClose.name);
                                }
                                isOpen = false;
                            }
                            break;
                        case screenstate.Store:
                            // Leaving this section plays the section-exit clip with the open clip
                            // queued behind it, so the ring comes back open; then the section's
                            // pane is hidden and its button's two anchors are shown again.
                            PlayExitandOverMainMenu();
                            PaneManagerX.Instance.DisableStore();
                            buttons[3].gameObject.GetComponent<MainMenuNew>().anchorCenter.gameObject.SetActive(true);
                            buttons[3].gameObject.GetComponent<MainMenuNew>().anchorTopLeft.gameObject.SetActive(true);
                            state = screenstate.None;
                            break;
                        case screenstate.Options:
                            PlayExitandOverMainMenu();
                            PaneManagerX.Instance.DisableOptions();
                            buttons[1].gameObject.GetComponent<MainMenuNew>().anchorCenter.gameObject.SetActive(true);
                            buttons[1].gameObject.GetComponent<MainMenuNew>().anchorTopLeft.gameObject.SetActive(true);
                            state = screenstate.None;
                            break;
                        case screenstate.Player:

                            // The player section returns without the exit and open clip pair; it
                            // only hides its pane and restores the button's anchors.
                            PaneManagerX.Instance.DisablePlayer();
                            buttons[2].gameObject.GetComponent<MainMenuNew>().anchorCenter.gameObject.SetActive(true);
                            buttons[2].gameObject.GetComponent<MainMenuNew>().anchorTopLeft.gameObject.SetActive(true);
                            state = screenstate.None;
                            break;
                        case screenstate.Leaderboard:
                            PlayExitandOverMainMenu();
                            PaneManagerX.Instance.DisableLeaderboard();
                            buttons[4].gameObject.GetComponent<MainMenuNew>().anchorCenter.gameObject.SetActive(true);
                            buttons[4].gameObject.GetComponent<MainMenuNew>().anchorTopLeft.gameObject.SetActive(true);
                            state = screenstate.None;
                            break;
                        case screenstate.Achievements:
                            // These three sections only hide their pane, and state keeps its
                            // current value here.
                            PaneManagerX.Instance.DisableAchievements();
                            break;
                        case screenstate.Credits:
                            PaneManagerX.Instance.DisableCredits();
                            break;
                        case screenstate.Upgrades:
                            PaneManagerX.Instance.DisableUpgrades();
                            break;
                        }
                        break;
                    // The other named colliders only play the click sound in this method.
                    case "Settings":
                        MainGameX.Instance.AudioManager.PlaySound(PaneManagerX.Instance.ClipButtonClick);
                        break;
                    case "Player":
                        MainGameX.Instance.AudioManager.PlaySound(PaneManagerX.Instance.ClipButtonClick);
                      
                        break;
                    case "Store":
                        MainGameX.Instance.AudioManager.PlaySound(PaneManagerX.Instance.ClipButtonClick);
                       
                        break;
                    case "LeaderBoard":
                        MainGameX.Instance.AudioManager.PlaySound(PaneManagerX.Instance.ClipButtonClick);
                      
                        break;
       			}
            }
			
        }
		
		
    }
    public void OpenRingMenuFromPause()
    {
        if (m_MenuAnim)
        {
            // Rewind the open clip so that reopening from pause always plays it from the start,
            // then mark the ring open and hide the tutorial button, as the center-click open path
            // does.
            m_MenuOpen.normalizedTime = 0.0f;
            m_MenuAnim.Play(m_MenuOpen.name);
        }
        else
        {
            Debug.LogError("Unbale to play ring menu open animation!");
        }
        isOpen = true;
        TutorialButton.gameObject.SetActive(false);
    }

	public void CloseMainMenuTab()
	{
		// The Animation component is fetched again on each call, but the clip state comes from the
		// one Start cached.
		m_MenuAnim = GetComponent<Animation>();
		if(m_MenuAnim)
		{
			m_MenuAnim.Play(m_MenuClose.name);
		}
	}

	public void PlayDownMainMenu()
	{
		m_MenuAnim = GetComponent<Animation>();
		if(m_MenuAnim)
		{
			m_MenuAnim.Play(m_MenuSectionEnter.name);
		}
	}

	/// <summary>
	/// Plays the section-exit clip, then PlayQueued starts the open clip only once the exit clip
	/// has finished, so the ring slides back open after a section leaves.
	/// </summary>
	public void PlayExitandOverMainMenu()
	{
		m_MenuAnim = GetComponent<Animation>();
		if(m_MenuAnim)
		{
			m_MenuAnim.Play(m_MenuSectionExit.name);
		}
		
		m_MenuAnim = GetComponent<Animation>();
		if(m_MenuAnim)
		{
			m_MenuAnim.PlayQueued(m_MenuOpen.name);
		}
	}

    public void CharacterScreenColliders(bool show)
    {
      
    }

    private bool trigger;
    private bool shake;
}
