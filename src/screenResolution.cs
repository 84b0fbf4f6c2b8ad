/*
 * Rescales the NGUI panels once in Awake to fit the device's aspect ratio. Awake turns width
 * divided by height into a two-decimal string, and SwitchScale matches that string against known
 * ratios. SetScaleforObjects then applies a base scale to most panels, a much smaller scale to the
 * score panel and enlarged scales to three widgets. A ratio with no matching case leaves every
 * panel at its scene scale.
 */
using UnityEngine;
using System;
/*
 * Class: HUD Size
 * Concise Description: This class is used to load the correct hud based on the resolution of the device on which the game is running.
 * 
 * Note: The layer for all the panels and Cameras is set to GUI
 * */
public class screenResolution : MonoBehaviour {

    private float width;
    private float height;
    private Vector2 resolution;
    private float aspectRatio;

    #region All The Screens

    public UIPanel panelPause;
    public UIPanel panelRevive;
    public UIPanel panelGameResult;
    public UIPanel panelStore;
    public UIPanel panelLeaderboards;
    public UIPanel panelCharacterScreen;
    public UIPanel panelOptions;
    public UIPanel panelUpgrades;
    public UIPanel panelAchievements;
    public UIPanel panelCredits;
    public UIPanel panelMainMenu;
    public UIPanel panelScore;
    public UIPanel panelLadooScore;
    public UIButton panelPausebtn;
    public UIPanel panelLadooComboo;
    public UIButton panelCarpetBtn;

    #endregion
    // Use this for initialization
    void Awake() {
        // Portrait screens give values below 1 and landscape screens above 1; for example,
        // 1080x1920 gives 0.5625, which rounds to 0.56.
        double x = (float)Screen.width / (float)Screen.height;
        Debug.Log("Aspect ratio :" + System.Math.Round(x, 2));
        // Invariant culture keeps a dot as the decimal separator on every locale, and trailing
        // zeros are dropped, so 480x800 yields "0.6", not "0.60".
        SwitchScale(System.Math.Round(x, 2).ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
	
	void Start () {
		
	}
	void Update () {
	}

    private void SwitchScale(string AR) {
        
        switch(AR)
        {
            case "0.67":
                SetScaleforObjects(new Vector3(0.5f,0.5f,0.5f),new Vector3(0.002f,0.002f,0.002f));
                // Only the 0.67 layout also shifts the combo and Ladoo score panels, adding
                // offsets to their scene positions after scaling.
                panelLadooComboo.gameObject.transform.localPosition += new Vector3(40f,30f,0f);
                panelLadooScore.gameObject.transform.localPosition += new Vector3(0f, 50f, 0f);
                break;
            case "0.6":
                SetScaleforObjects(new Vector3(0.8f,0.8f,0.8f),new Vector3(0.004f,0.004f,0.004f));
                break;
            case "0.56":
                SetScaleforObjects(new Vector3(0.75f,0.75f,0.75f),new Vector3(0.003f,0.003f,0.003f));
                break;
            case "0.59":
                SetScaleforObjects(new Vector3(0.7f,0.7f,0.7f),new Vector3(0.003f,0.003f,0.003f));
                break;
            case "0.63":
                SetScaleforObjects(new Vector3(0.8f,0.8f,0.8f),new Vector3(0.004f,0.004f,0.004f));
                break;
            case "0.62":
                SetScaleforObjects(new Vector3(0.8f,0.8f,0.8f),new Vector3(0.004f,0.004f,0.004f));
                break;
            case "0.69":
                SetScaleforObjects(new Vector3(0.8f,0.8f,0.8f),new Vector3(0.004f,0.004f,0.004f));
                break;
            case "0.75":
                SetScaleforObjects(new Vector3(0.8f,0.8f,0.8f),new Vector3(0.004f,0.004f,0.004f));
                break;
            case "1.6":
                SetScaleforObjects(new Vector3(1.5f, 1.5f, 1.5f),new Vector3(0.006f,0.006f,0.006f));
                break;
            case "1.33":
                SetScaleforObjects(new Vector3(1.1f, 1.1f, 1.1f), new Vector3(0.005f, 0.005f, 0.005f));
                break;
            case "1.78":
                SetScaleforObjects(new Vector3(1.33f, 1.33f, 1.33f), new Vector3(0.0065f, 0.0065f, 0.0065f));
                break;
            case "1.67":
                SetScaleforObjects(new Vector3(1.5f, 1.5f, 1.5f),new Vector3(0.006f,0.006f,0.006f));
                break;
            case "1.71":
                SetScaleforObjects(new Vector3(1.5f, 1.5f, 1.5f),new Vector3(0.006f,0.006f,0.006f));
                break;

        }
    }
    /// <summary>
    /// All sixteen panel and button references must be assigned, since each one is dereferenced
    /// whenever a ratio matches.
    /// </summary>
    void SetScaleforObjects(Vector3 scale1, Vector3 scale2) {
        panelPause.gameObject.transform.localScale = scale1;
        panelRevive.gameObject.transform.localScale = scale1;
        panelGameResult.gameObject.transform.localScale = scale1;
        panelStore.gameObject.transform.localScale = scale1;
        panelLeaderboards.gameObject.transform.localScale = scale1;
        panelCharacterScreen.gameObject.transform.localScale = scale1;
        panelOptions.gameObject.transform.localScale = scale1;
        panelUpgrades.gameObject.transform.localScale = scale1;
        panelAchievements.gameObject.transform.localScale = scale1;
        panelCredits.gameObject.transform.localScale = scale1;
        panelMainMenu.gameObject.transform.localScale = scale1;
        // The score panel takes scale2, whose values are far smaller than scale1, for example
        // 0.0065 against 1.33 for a ratio of 1.78.
        panelScore.gameObject.transform.localScale = scale2;
        panelLadooScore.gameObject.transform.localScale = scale1;
        // The pause button is scale1 plus 0.3 per axis, so the 0.56 layout's 0.75 becomes 1.05;
        // the carpet button adds 0.1, giving 0.85.
        panelPausebtn.gameObject.transform.localScale = new Vector3(scale1.x+0.3f,scale1.y+0.3f,scale1.z+0.3f);
        panelCarpetBtn.gameObject.transform.localScale = new Vector3(scale1.x + 0.1f, scale1.y + 0.1f, scale1.z + 0.1f);
        // Uses scale1.x on all three axes, so the combo panel stays uniform: 0.75 becomes 1.075.
        panelLadooComboo.gameObject.transform.localScale = new Vector3(scale1.x + 0.325f, scale1.x + 0.325f, scale1.x + 0.325f);
    }
}
