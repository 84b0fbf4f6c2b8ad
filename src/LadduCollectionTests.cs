/*
 * Moves the UI sign for a collected laddoo from the lane where it was picked up to a holder
 * position. GetLaddoFromPlayer chooses the sign by tag, places it under the player's lane and
 * tweens it over 0.5 seconds to a holder position chosen by the screen aspect ratio, which Start
 * measures once. Start also stores the component in the static Instance. HideUI and ShowUI switch
 * all three signs together, and DelayAdd shows an ad through GoogleMobileAdsDemoScript one second
 * later.
 */
using UnityEngine;
using System.Collections;
using TelriFen.Client;

public class LadduCollectionTests : MonoBehaviour
{

	public enum LaddoUIType
	{
		Orange,
		Yellow,
		White

	}
	public Transform orange;
	public Transform yellow;
	public Transform white;
    public bool vunglestop = false;

	private Transform ladduSign;
	/// <summary>
	/// Screen width divided by height, read once in Start. For example, 768x1024 gives 0.75.
	/// </summary>
	private double ar;
	private readonly Vector3 ladduCenter = new Vector3 (-0.5713463f, -157.5885f, 0);
	private readonly Vector3 ladduRight = new Vector3 (133.8333f, -157.5885f, 0);
	private readonly Vector3 ladduLeft = new Vector3 (-144.3531f, -157.5885f, 0);
	/// <summary>
	/// All four holder positions hold the same vector, so every aspect-ratio branch tweens to (183,
	/// 355, 0).
	/// </summary>
	private readonly Vector3 holderPosition = new Vector3(183, 355, 0f);
    private readonly Vector3 holderPosition1 = new Vector3(183, 355, 0f);
    private readonly Vector3 holderPosition2 = new Vector3(183, 355, 0f);
    private readonly Vector3 holderPosition3 = new Vector3(183, 355, 0f);
  
	private static LadduCollectionTests instance = null;
	public static LadduCollectionTests Instance
	{
		get { return instance;}
		set{instance = value;}
	}

	void Start ()
	{
		Instance = this;
		if(Instance == null)
		{
			Debug.LogError("Null at picking!");
		}
		// The float casts make this a real division; integer division would give 0 in portrait.
		ar = (float)Screen.width/(float)Screen.height;
	}

    public void DisableMessages()
    {
        StartCoroutine(DisableMess());
    }

    IEnumerator DisableMess()
    {
        yield return new WaitForSeconds(2);
    }

    public void DisableAudioMessages()
    {
        StartCoroutine(DisableAudioMess());
    }

    IEnumerator DisableAudioMess()
    {
        yield return new WaitForSeconds(2);
    }

    public void HideUI()
    {
       
        white.gameObject.SetActive(false);
        orange.gameObject.SetActive(false);
        yellow.gameObject.SetActive(false);

    }
    public void ShowUI()
    {
        white.gameObject.SetActive(true);
        orange.gameObject.SetActive(true);
        yellow.gameObject.SetActive(true);
    }

    public void ShowVungle()
    {
        
    }

    public void OnVungleEnd()
    {
     
    }
    public void ShowMopub()
    {
    }
    
	public void GetLaddoFromPlayer(Vector3 playerPos, string ladduTag)
	{
		// An unknown tag leaves ladduSign as the previous call set it.
		if(ladduTag == "WhiteLaddoo")
		{
			ladduSign =  white;
		}
		else if(ladduTag == "OrangeLaddoo")
		{
			ladduSign = orange;
		}
		else if(ladduTag == "YellowLaddoo")
		{
			ladduSign = yellow;
		}

		// The lane nearest to x (0, 2.5 or -2.5) is taken, so a pick between lanes still starts
		// from one.
		if(playerPos.x > -1.25f && playerPos.x < 1.25f)
		{
			ladduSign.localPosition = ladduCenter;
		}
		else if(playerPos.x > 0)
		{
			ladduSign.localPosition = ladduRight;
		}
		else if(playerPos.x < 0)
		{
			ladduSign.localPosition = ladduLeft;
		}

        // Ranges are tested in order: above 0.7, 0.65 to 0.68, 0.61 to 0.65, 0.54 to 0.61, and
        // then the rest. Exact bounds such as 0.65 or 0.61, and gaps such as 0.69, fall to the
        // last branch.
        if (ar > 0.7)
        {
            //this code is for the Samsung Tab 768x1024
            //this is made as balck is displaying on the right side.
            TweenPosition.Begin(ladduSign.gameObject, 0.5f, holderPosition3);
        }
        else if (ar > 0.65 && ar < 0.68) {
            TweenPosition.Begin(ladduSign.gameObject, 0.5f, holderPosition);

        }
        else if(ar>0.61 && ar < 0.65)
        {
            //Custom Resolution upto 1362x768
            TweenPosition.Begin(ladduSign.gameObject, 0.5f, holderPosition1);
        }
        else if(ar>0.54 && ar <0.61)
        {
            //this code is for the lava luhu iron2 resoulution : 480x854
            //this is for displaying for UI because of 480x854
            TweenPosition.Begin(ladduSign.gameObject, 0.5f, holderPosition2);
        }
        else
        {
            TweenPosition.Begin(ladduSign.gameObject, 0.5f, holderPosition);
        }

	}
    public void DelayAdd() 
    {
        // Returns at once; ShowAdmobAfter waits one second before showing the ad.
        StartCoroutine(ShowAdmobAfter(1f));
    }

    IEnumerator ShowAdmobAfter(float time) 
    {
        yield return new WaitForSeconds(time);
        GoogleMobileAdsDemoScript.ref_GoogleMobileAd.ShowAdmob();
    }

    void Update()
	{
		// Pressing O replays the move from the centre lane over 1 second, using the sign from the
		// last pickup.
		if(Input.GetKeyDown(KeyCode.O))
		{
            ladduSign.transform.localPosition = ladduCenter;
			TweenPosition.Begin(ladduSign.gameObject, 1f, holderPosition);

		}
	}
}
