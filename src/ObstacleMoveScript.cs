/*
 * Moves an obstacle along its local forward axis while it is on screen and not stopped. It halts
 * on touching a collider tagged Death, Farmer or Haystack. Re-enabling the object puts it back at
 * its spawn position and lets it move again.
 */
using UnityEngine;

public class ObstacleMoveScript : MonoBehaviour {

	public float Speed;

	public Vector3 EndPosition;
	
	public bool StopAtEnd;
	public bool MoveWhenOffscreen;

	Vector3 initialPosition;
	bool isStopped;

	bool isEnabled;

	void Awake()
	{
		initialPosition = transform.position;
	}
	
	void OnEnable()
	{
		isStopped = false;

		isEnabled = true;
		// Resets to the position captured in Awake, so a reused obstacle restarts from where it
		// first spawned.
		transform.position = initialPosition;
	}

	void OnDisable()
	{
		isStopped = true;
		isEnabled = false;
	}

	public void OnBecameVisible() {
		isEnabled = true;
	}

	public void OnBecameInvisible() {
		isEnabled = false;
	}

	public void Update()
	{
		if (!isEnabled || isStopped) {
			return;
		}
		
		// Speed is in units per second: a Speed of 4 over a 0.25 s frame moves 1 unit.
		transform.Translate (Vector3.forward * (Speed* Time.deltaTime) );
	}

	public void OnTriggerEnter(Collider collider)
	{
		if (collider.CompareTag ("Death") || collider.CompareTag("Farmer") || collider.CompareTag("Haystack")) {
			Debug.Log("ObstacleMoveScript............OnTriggerEnter ..." + isStopped);
			// Stays stopped until the object is disabled and enabled again.
			isStopped = true;
		}
	}
	
	
	public void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.CompareTag ("Death") || collision.collider.CompareTag("Farmer") || collision.collider.CompareTag("Haystack")) {
			Debug.Log("ObstacleMoveScript........OnCollisionEnter......." + isStopped);
			isStopped = true;
		}
	}

}
