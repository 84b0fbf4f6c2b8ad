/*
 * Works like the main-score popup but shows the current combo count and stops at a local y of -10.
 * OnDisable resets the position captured in Start so the next enable rises again.
 */
using UnityEngine;

public class unitHUDforScore : MonoBehaviour {

    private Vector3 initialPos;
    public UILabel Score2Move;

    void Start () {
        initialPos = gameObject.transform.localPosition;
    }
	// Update is called once per frame
	public void Update () {
        if (gameObject.transform.localPosition.y < Vector3.zero.y - 10)
        {
            float delta = Time.deltaTime*110;
            gameObject.transform.localPosition += new Vector3(0.0f,delta, 0.0f);
        }
        else
        {
            gameObject.SetActive(false);
        }
	}

    void OnEnable()
    {
        Score2Move.text = LadooMec.LaddoosCombo.ToString();
    }

    void OnDisable()
    {
        gameObject.transform.localPosition = initialPos;
    }

}
