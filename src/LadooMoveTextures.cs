/*
 * Once boolladdu is set, counts the laddoo combo down in labCount, then hides the label and
 * resets.
 */
using TelriFen;
using TelriFen.Client;
using UnityEngine;

public class LadooMoveTextures : MonoBehaviour
{
	public GameObject ladooTexOrange;
	public GameObject ladooTexWhite;
	public GameObject ladooTexYellow;
	public UILabel labCount;
	private float counter ;
	private float maxCount ;
	public bool boolladdu ;
	private float laddocount = 0;
	

	void Start ()
	{
		reset();
	}

	void reset()
	{
		
		counter = laddocount;
		maxCount = 0f;
		boolladdu = false;
		labCount.enabled = false;
		
		
	}

	void Update ()
	{
		if(!boolladdu) {
		// While idle, counter follows LadooMec.LaddoosCombo every frame, so the countdown starts
		// from the latest combo.
		laddocount =LadooMec.LaddoosCombo;
		counter = laddocount;
	}
		else {
			labCount.enabled = true;
			
			// Falls by two per second. Example: a combo of 6 drops below 0 after about 3 seconds,
			// and reset then clears boolladdu.
			counter -= Time.deltaTime * 2  ;
			labCount.text = counter.ToString("0");
			if(counter < maxCount)
			{
				reset();
			}
			
		}
	}
}
