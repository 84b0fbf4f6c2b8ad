/*
 * Flips the visibility of an NGUI widget: each Toggle call activates or deactivates every direct
 * child and enables or disables any UISprite and UILabel on this object.
 */
using UnityEngine;

public class toggleWidget : MonoBehaviour {



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Starts true, so the first Toggle hides the widget.
    /// </summary>
    bool isToggle = true;

    public void Toggle()
    {

        isToggle = !isToggle;

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
             gameObject.transform.GetChild(i).gameObject.SetActive(isToggle);
        }

        UISprite spr = gameObject.GetComponent<UISprite>();

        if (spr)
        {
            spr.enabled = isToggle;
        }

        UILabel lbl = gameObject.GetComponent<UILabel>();
        if (lbl)
        {
            lbl.enabled = isToggle;
        }
    }
}
