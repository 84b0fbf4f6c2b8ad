/*
 * Keeps a shadow at height posY under its target and slightly behind on z, shrinking it toward
 * endScale as the target rises.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {

	private Transform myTrans;
	public Transform targetTrans;
	public Vector3 endScale = new Vector3(0.5f, 0.5f, 0.5f);
	private Vector3 position;
	public float posY = 0.12f;
	
	// Use this for initialization
	void Start () {

		myTrans = transform;
		position.y = posY;
				
	}
	
	// Update is called once per frame
	void Update () {
	
		if(targetTrans != null)
		{
		//Shadow position calculation
		position.x = targetTrans.position.x;
		position.z = targetTrans.position.z - 0.13f;

		// The Lerp factor is target height minus posY, clamped to 0..1, so a target at 0.62 gives
		// 0.5 and a scale of 0.75.
		myTrans.position = position;

		//Scaling
		myTrans.localScale = 
			Vector3.Lerp(Vector3.one, endScale, (targetTrans.position.y - myTrans.position.y));
		}
	}
	public void SetTarget(Transform target)
	{
		targetTrans = target;
	}	
}
