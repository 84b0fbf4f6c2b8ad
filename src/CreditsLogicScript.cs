/*
 * Each time it is enabled, it resets the credits grid to y = -550. Update then scrolls it upward
 * at 50 units per real-time second until it reaches stopPosition, or until Escape stops it.
 */
using UnityEngine;

public class CreditsLogicScript : MonoBehaviour {

	public UIGrid Credits;

	int speed = 50;

	bool startShow = false;

	float stopPosition;

	float deltaTime = 0.0f;
	float timeOnLastFrame;

	// Use this for initialization
	void Start () {
		// OnEnable runs before Start, so the y read here is already -550, which gives a stop
		// position of 1150.
		stopPosition = Credits.transform.localPosition.y + 1700;
	}
	
	void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			startShow = false;
		}

		if (startShow) 
		{
			// Real time keeps the scroll moving even when the time scale is zero.
			deltaTime = Time.realtimeSinceStartup - timeOnLastFrame;
			timeOnLastFrame = Time.realtimeSinceStartup;

			if (Credits.gameObject.transform.localPosition.y < stopPosition) 
			{
				Credits.gameObject.transform.localPosition += new Vector3 (0, deltaTime * speed, 0);		
				
			}

		}
	}

	void OnEnable()
	{

		Credits.gameObject.transform.localPosition = new Vector3(0, -550, 0);
		
		timeOnLastFrame = Time.realtimeSinceStartup;
		startShow = true;

	}
}
