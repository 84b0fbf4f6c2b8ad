/*
 * On the first contact with a Hero-tagged object, by collision or by trigger, hides the pickup's
 * renderer and its child ParticleRenderers. isProcessed keeps later contacts from repeating this.
 */
using UnityEngine;

public class ShieldWithSpeedBoostScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		isProcessed = false;
		
	}
	bool isProcessed;

	void OnCollisionEnter(Collision info)
	{
		if( !isProcessed && info.collider.CompareTag ("Hero"))
		{
			isProcessed = true;
			
			gameObject.renderer.enabled = false;
			// This lookup also returns this object's own ParticleRenderer, but by default it skips
			// inactive children.
			var particleRenderers = gameObject.GetComponentsInChildren<ParticleRenderer> ();

			foreach (var item in particleRenderers)
				item.enabled = false;
		}
	}
	    
	void OnTriggerEnter(Collider collider)
	{
		if( !isProcessed && collider.CompareTag ("Hero"))
		{
			isProcessed = true;
			
			gameObject.renderer.enabled = false;

			var particleRenderers = gameObject.GetComponentsInChildren<ParticleRenderer> ();
			
			foreach (var item in particleRenderers)
				item.enabled = false;
		}
	}
}
