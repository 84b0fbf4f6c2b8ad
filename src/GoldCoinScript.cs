/*
 * Pulls a coin toward the target given to MoveTowardTarget on every physics step. When the coin
 * enters a trigger, it hides the child that spins.
 */
using UnityEngine;
using TelriFen.Client;


public class GoldCoinScript : MonoBehaviour {

	public GameObject Target;
	
	public bool IsProcessed { get; set; }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	    
	void FixedUpdate()
	{
		if (Target != null)
		{
			// Each step covers 30% of the x gap, the whole y gap less 0.5, and 5% of the z gap.
			// For example, an x gap of 10 closes by 3. Translate applies this along the coin's
			// local axes.
			var moveToTarget = new Vector3 ((Target.transform.position.x - transform.position.x) * 0.3f, (Target.transform.position.y - transform.position.y -0.5f) * 1f, (Target.transform.position.z - transform.position.z) * 0.05f);

			transform.Translate (moveToTarget);
		}
	}
	
	void OnCollisionEnter(Collision info)
	{
	}
	
	void OnTriggerEnter(Collider collider)
	{
		var scriptRotate = gameObject.GetComponentInChildren<GoldCoinRotateScript> ();

		scriptRotate.gameObject.renderer.enabled = false;
	}
	
	public void MoveTowardTarget(GameObject target)
	{
		Target = target;
	}
}
