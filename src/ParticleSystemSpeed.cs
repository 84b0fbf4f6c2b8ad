using UnityEngine;
using TelriFen.Client;

public class ParticleSystemSpeed : MonoBehaviour {
	
	public float Fxspeed;
	
	
	// Use this for initialization
	void Start () { 
		// Applied once at start; 1 is normal speed and 2 doubles it.
		particleSystem.playbackSpeed = Fxspeed;
	}
	
	// Update is called once per frame
	void Update () {
		
	
		
	}
}
