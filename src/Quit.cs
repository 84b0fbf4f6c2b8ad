/*
 * Drives the quit confirmation panel. Down hides the menu, animation and tutorial panels and
 * tweens this panel to the origin. quit exits the application. No tweens the revive, result and
 * this panel up to y 1600, then turns the three panels that Down hid back on.
 */
using UnityEngine;

public class Quit : MonoBehaviour {
    public UIPanel panelmenu, panelAnmation, panelTutoral, panelRevive, panelResult;
    void Start () {
	
	}
	
	void Update () {
        
	}
    public void quit()
    {
        Application.Quit();
    }
    public void No()
    {
        // The revive panel is activated before its tween, so an inactive panel still animates out.
        panelRevive.gameObject.SetActive(true);
        panelRevive.GetComponent<UIBouncer>().enabled = false;
        panelResult.GetComponent<UIBouncer>().enabled = false;
        TweenPosition.Begin(panelRevive.gameObject, 1, new Vector3(0, 1600, 0));
        TweenPosition.Begin(panelResult.gameObject, 1, new Vector3(0, 1600, 0));
        TweenPosition.Begin(this.gameObject, 1, new Vector3(0, 1600, 0));
        panelmenu.gameObject.SetActive(true);
        panelAnmation.gameObject.SetActive(true);
        panelTutoral.gameObject.SetActive(true);

    }
    public void Down()
    {
        panelmenu.gameObject.SetActive(false);
        panelAnmation.gameObject.SetActive(false);
        panelTutoral.gameObject.SetActive(false);
        TweenPosition.Begin(this.gameObject, 1, new Vector3(0, 0, 0));
    }
}
