/*
 * Hides a pickup's renderer the first time an object tagged Hero touches it, by collision or by
 * trigger. After that, isProcessed blocks any repeat.
 */
using UnityEngine;

public class MagnetScript : MonoBehaviour {
	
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

		}
	}
	    
	void OnTriggerEnter(Collider collider)
	{
		if( !isProcessed && collider.CompareTag("Hero"))
		{
			isProcessed = true;
				
			gameObject.renderer.enabled = false;
		}
	}
}
