public class MainmenuWidgetTests : UnityEngine.MonoBehaviour {
    public UnityEngine.GameObject[] bgs;
    public UISprite[] images;
    private UnityEngine.GameObject chotaBheemPlayerProfile;
    private UnityEngine.GameObject kaliaPlayerProfile;
    private UnityEngine.GameObject rajuPlayerProfile;
    private static MainmenuWidgetTests instance;
    private static UnityEngine.GameObject playerProfileGroup;
    private static bool kaliaSelected;
    private static bool rajuSelected;
    private string playerName = string.Empty;
    
    /// <summary>
    /// Defaults to true so Bheem counts as selected before Awake has read the stored choice.
    /// </summary>
    private static bool bheemSelected = true;
    
    /// <summary>
    /// Gets or sets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static MainmenuWidgetTests Instance {
        get {
            return instance;
        }
        set {
            instance = value;
        }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether this
    /// <see cref="MainmenuWidgetTests"/> bheem selected.
    /// </summary>
    /// <value><c>true</c> if bheem selected; otherwise, <c>false</c>.</value>
    public static bool BheemSelected {
        get {
            return bheemSelected;
        }
        set {
            bheemSelected = value;
        }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether this
    /// <see cref="MainmenuWidgetTests"/> kalia selected.
    /// </summary>
    /// <value><c>true</c> if kalia selected; otherwise, <c>false</c>.</value>
    public static bool KaliaSelected {
        get {
            return kaliaSelected;
        }
        set {
            kaliaSelected = value;
        }
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="MainmenuWidgetTests"/> raju selected.
    /// </summary>
    /// <value><c>true</c> if raju selected; otherwise, <c>false</c>.</value>
    public static bool RajuSelected {
        get {
            return rajuSelected;
        }
        set {
            rajuSelected = value;
        }
    }
    
    /// <summary>
    /// Gets or sets the name of the player.
    /// </summary>
    /// <value>The name of the player.</value>
    public string PlayerName {
        get {
            return playerName;
        }
        set {
            playerName = value;
        }
    }
    
    /// <summary>
    /// Awake method of the MainmenuWidgetTests.
    /// Check the regitry for the last character player and toggle the player selected
    /// Awake this instance.
    /// </summary>
    private void Awake() {
        // Set first so the static toggles below can reach this object; they do nothing while it is
        // null.
        instance = this;
        // A missing key is written as "Bheem" and read back, so the first run always starts with
        // Bheem.
        if (UnityEngine.PlayerPrefs.HasKey("SelectedChar")) {
            PlayerName = UnityEngine.PlayerPrefs.GetString("SelectedChar");
        } else {      
            UnityEngine.PlayerPrefs.SetString("SelectedChar", "Bheem");
            // Re-checking the key after SetString only logs an error if the write left no entry;
            // PlayerName then stays empty and no flag below changes.
            if (UnityEngine.PlayerPrefs.HasKey("SelectedChar")) {
                PlayerName = UnityEngine.PlayerPrefs.GetString("SelectedChar");
            } else {
                UnityEngine.Debug.LogError("Unable to set the character values to registry some Admin problems!");
            }
        }
        // Exactly one of the three flags ends up true; an unrecognised stored name leaves them at
        // whatever they held, which on first load is Bheem only.
        if (PlayerName == "Bheem") {
            RajuSelected = false;
            BheemSelected = true;
            KaliaSelected = false;
        } else if (PlayerName == "Kalia") {
            RajuSelected = false;
            BheemSelected = false;
            KaliaSelected = true;
            UnityEngine.Debug.Log("Kalia Selected!");                     
        } else if (PlayerName == "Raju") {
            RajuSelected = true;
            BheemSelected = false;
            KaliaSelected = false;
            UnityEngine.Debug.Log("Raju Selected!");                     
        } else {
            UnityEngine.Debug.LogError("Unable to fetch character from Reg!");
        }
    }
    
    private void Start() {
    }
    
    public static void ToggleChotaBheemPlayerProfile(bool show) {
        // Unity's bool conversion also treats a destroyed instance as absent, not just a null one.
        if (instance) {
            if (instance.chotaBheemPlayerProfile) {
                instance.chotaBheemPlayerProfile.SetActive(show);
            } else {
                instance.chotaBheemPlayerProfile = UnityEngine.GameObject.Find("ChhotaBheem_PlayerProfiles");
                if (instance.chotaBheemPlayerProfile) {
                    instance.chotaBheemPlayerProfile.SetActive(show);
                }
            }
        }
    }
    
    public static void ToggleKaliyaPlayerProfile(bool show) {
        if (instance) {
            if (instance.kaliaPlayerProfile) {
                instance.kaliaPlayerProfile.SetActive(show);
            } else {
                instance.kaliaPlayerProfile = UnityEngine.GameObject.Find("Kalia_PlayerProfiles");
                if (instance.kaliaPlayerProfile) {
                    instance.kaliaPlayerProfile.SetActive(show);
                }
            }
        }
    }
    
    public static void ToggleRajuPlayerProfile(bool show) {
        if (instance) {
            if (instance.rajuPlayerProfile) {
                instance.rajuPlayerProfile.SetActive(show);
            } else {
                instance.rajuPlayerProfile = UnityEngine.GameObject.Find("Raju_PlayerProfiles");
                if (instance.rajuPlayerProfile) {
                    instance.rajuPlayerProfile.SetActive(show);
                }
            }
        }
    }
    
    /// <summary>
    /// Bheem's, Kalia's and Raju's panels are toggled together.
    /// </summary>
    public static void TogglePlayerProfile(bool flag) {        
        ToggleChotaBheemPlayerProfile(flag);
        ToggleKaliyaPlayerProfile(flag);
        ToggleRajuPlayerProfile(flag);
        // The background buttons follow the "Character" group and are never toggled when that
        // group cannot be found.
        if (playerProfileGroup) {
            playerProfileGroup.SetActive(flag);
            // Reached only after instance was used above, but Instance itself is not null-checked
            // here.
            Instance.ToggleUIButtons(flag);
        } else {
            playerProfileGroup = UnityEngine.GameObject.Find("Character");
            if (playerProfileGroup) {
                playerProfileGroup.SetActive(flag);
                Instance.ToggleUIButtons(flag);
            }
        }
    }
    
    /// <summary>
    /// Every entry of bgs and images must be assigned; a null entry throws partway through, leaving
    /// some items switched and others not.
    /// </summary>
    private void ToggleUIButtons(bool flag) {
        foreach (UnityEngine.GameObject bg in bgs) {
            bg.SetActive(flag);
        }       
        foreach (UISprite sprite in images) {
            sprite.enabled = flag;
        }
    }
}
