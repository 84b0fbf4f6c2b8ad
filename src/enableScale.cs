using UnityEngine;
using System.Collections;

/// <summary>
/// Toggles a 70 pixel vertical expansion and shifts the collider center down by 35 so it covers the
/// larger sprite.
/// </summary>
public class enableScale : MonoBehaviour {

	public GameObject descrPanel;
	UISprite sprite;
	int tempScaleY;

	BoxCollider boxCollider;
	Vector3 colPos;
	bool deactivateScaling, activateScaling;

	// Use this for initialization
	void Start () 
	{
		sprite = this.transform.GetComponent<UISprite>();
		tempScaleY = sprite.height;

		boxCollider = this.transform.GetComponent<BoxCollider>();
		colPos = boxCollider.center;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(deactivateScaling)
		{
			if(sprite.height > tempScaleY)
			{
				// Steps of 5 pixels reach the 70 pixel target in exactly 14 frames, ending on
				// tempScaleY + 70.
				sprite.height -= 5;
			}
			else
			{
				deactivateScaling = false;
				boxCollider.center = colPos;
				boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y - 70, boxCollider.size.z);
			}
		}

		if(activateScaling)
		{
			if(sprite.height < tempScaleY + 70)
			{
				sprite.height += 5;
			}
			else
			{
				activateScaling = false;
				boxCollider.center = colPos + new Vector3(0, -35, 0);
				boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y + 70, boxCollider.size.z);
				// The description appears 0.2 seconds after expansion finishes, and stays hidden
				// while the sprite is resizing.
				StartCoroutine("enable");
			}
		}
	}

	IEnumerator enable()
	{
		yield return new WaitForSeconds(0.2f);
		descrPanel.gameObject.SetActive(true);
	}

	public void OnClick()
	{
		// Any height other than fully expanded starts expanding, including a click in the middle
		// of a collapse, which ends the collapse and takes back its collider's growth first.
		if(sprite.height != tempScaleY + 70)
		{
			if(deactivateScaling)
				boxCollider.size = new Vector3(boxCollider.size.x, boxCollider.size.y - 70, boxCollider.size.z);
			deactivateScaling = false;
			activateScaling = true;
			descrPanel.gameObject.SetActive(false);
		}
		else
		{
			descrPanel.gameObject.SetActive(false);
			deactivateScaling = true;
		}
	}
}
