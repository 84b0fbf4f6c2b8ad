using UnityEngine;

public class FxScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	float velocity;

	public float multiplier;

	// Update is called once per frame
	void Update () {
		// This moves along local Z by multiplier times velocity per second, independent of frame
		// rate. For example, a velocity of 10 with a multiplier of 0.5 moves 5 units per second.
		transform.Translate (0.0f, 0.0f, multiplier * velocity * Time.deltaTime);
	}

	public void SetVelocity(float v)
	{
		velocity = v;
	}
}
