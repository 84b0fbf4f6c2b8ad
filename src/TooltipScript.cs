/*
 * Shows a tooltip only inside a time window after ShowToolTip. Update adds frame time to counter
 * and shows the label and sprite while counter is above maxCount (6) and below 8; otherwise it
 * hides them. HideToolTip suppresses the tooltip until the next ShowToolTip. Start registers this
 * object as the static Instance.
 */
using UnityEngine;

public class TooltipScript : MonoBehaviour
{
	static TooltipScript instance = null;
	public UILabel tooltipLable;
	public GameObject tooltipSprite;
	public static TooltipScript Instance
	{
		get
		{
			return instance;
		}

		set
		{			
			instance = value;
		}
	}
	private float counter;
	private float maxCount = 6;
	public bool tutoinviceble;
	void Start ()
	{
		
		Instance = this;
		
		if (Instance == null)
		{	
			Debug.LogError("Null at picking!");
		}
		
	}

	public void reset()
	{
		tooltipSprite.SetActive(false);
		tooltipLable.enabled = false;
	}
	public void HideToolTip()
	{
		tutoinviceble = true;
		tooltipSprite.SetActive(false);
		tooltipLable.enabled = false;
	}

	public void ShowToolTip()
	{
		counter = 0;
		maxCount = 6;
		tutoinviceble = false;
	}

	// Update is called once per frame
	void Update()
	{
		if(counter > maxCount && counter < 8)
		{
			if(!tutoinviceble)
			{
				tooltipLable.enabled = true;
				tooltipSprite.SetActive(true);
			}
		}
		else
		{
			reset();
		}
		counter += Time.deltaTime;
	}
}                                  
