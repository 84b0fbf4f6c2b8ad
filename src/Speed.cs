using UnityEngine;
using TelriFen.Client;

public class Speed : MonoBehaviour {
	
	public float SpeedForce;
	
	
	// Use this for initialization
	void Start () { 
		// Read once at start; later changes to SpeedForce have no effect.
		particleSystem.playbackSpeed = SpeedForce;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
	}
}
