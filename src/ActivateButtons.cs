using UnityEngine;

public class ActivateButtons : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Any collider carrying a toggleWidget is toggled on entry. Colliders without one are ignored.
	/// </summary>
	void OnTriggerEnter(Collider collider)
	{
		toggleWidget thing = collider.GetComponent<toggleWidget>();
		
		if (thing)
		{
			thing.Toggle();
		}
	}
}
