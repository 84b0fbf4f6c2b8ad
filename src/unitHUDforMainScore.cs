/*
 * Shows a rising bonus popup. OnEnable fills the "+bonus" and total Ladoo labels, and Update moves
 * the popup up 110 units per second until its local y reaches 0, then deactivates it. OnDisable
 * restores the starting position so the next enable rises again.
 */
using UnityEngine;

public class unitHUDforMainScore : MonoBehaviour
{

    private LadooMec scr_ladooMec;
    private Vector3 initalPos;
    public UILabel bScore;
    public UILabel CurrentLaddos;

    void Start()
    {
        initalPos = gameObject.transform.localPosition;
        // Start runs after the first OnEnable, so it shows the same total rather than 0.
        CurrentLaddos.text = LadooMec.TotalLaddoos.ToString();
    }

    // Update is called once per frame
    public void Update()
    {
        if (gameObject.transform.localPosition.y < Vector3.zero.y)
        {
            
            float delta = Time.deltaTime*110;
            gameObject.transform.localPosition += new Vector3(0.0f, delta, 0.0f);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void OnEnable()
    {
        bScore.text = "+"+TelriFen.Client.MainGameX.Instance.Human.LaddooMec.bonusScore.ToString();
        CurrentLaddos.text = LadooMec.TotalLaddoos.ToString();
        

    }

    void OnDisable()
    {
        // initalPos is captured in Start, so it is the position the object had when first enabled.
        gameObject.transform.localPosition = initalPos;
    }

}
