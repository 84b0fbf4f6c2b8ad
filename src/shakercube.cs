/*
 * Hides its renderer, moves 14 units ahead of the player on z and destroys itself. On trigger
 * contact with a laddoo that differs from the one held, it shakes that laddoo.
 */
using UnityEngine;
using TelriFen.Client;

public class shakercube : MonoBehaviour {
	
	private GameObject shakecube;
	private float shakescale = 0.1f;
	
	
	// Use this for initialization
	void Start () {
		
	   shakecube = this.gameObject;		
		
		shakecube.renderer.enabled  = false ;
		
	}
	
	// Update is called once per frame
	void Update () {
		
		shakecube.transform.position = new Vector3(MainGameX.Instance.Human.GameObject.transform.position.x, MainGameX.Instance.Human.GameObject.transform.position.y,
			MainGameX.Instance.Human.GameObject.transform.position.z +14);
		
		// Destroy is deferred to the end of the frame, so the move above still applies.
		Object.Destroy (shakecube);
	}
	
	void OnTriggerEnter( Collider collider)
	{
		// Nothing shakes while no laddoo is held.
		if( MainGameX.Instance.Human.LaddooMec.LaddooPicked == LadooMec.LaddooType.Unknown)
			return;

		bool shake = false;

		if( collider.CompareTag("WhiteLaddoo") && MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.White)
			shake = true;
		else if( collider.CompareTag("YellowLaddoo") && MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.Yellow)
			shake = true;
		else if( collider.CompareTag("OrangeLaddoo") && MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.Orange)
			shake = true;

		if( shake)
			iTween.ShakePosition( collider.gameObject, Vector3.one * shakescale , 0.2f );
	}
 	
}
