/*
 * Shows a blaster effect when a laddoo whose colour differs from the one the player has picked
 * touches this trigger. The blaster object is removed once the human no longer has one attached.
 */
using UnityEngine;
using TelriFen.Client;

public class BlastersScript : MonoBehaviour {

	public GameObject blasterefforange;
	public GameObject blastereffwhite;
	public GameObject blastereffyellow;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so the object goes on the first frame after the blaster is
		// detached.
		if(!MainGameX.Instance.Human.IsBlasterAttached)
			Destroy(gameObject);
	}
	
	void OnTriggerEnter(Collider collider) {
		
		//skip if no laddoo has been picked
		if(MainGameX.Instance.Human.LaddooMec.LaddooPicked == LadooMec.LaddooType.Unknown)
			return;
		
		// The effect stays null for a laddoo of the picked colour or any other tag, so nothing
		// happens then.
		GameObject effect2Show = null;
		if(collider.CompareTag("WhiteLaddoo") &&
			MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.White)
		{
			effect2Show = blastereffwhite;
			
		} else if(collider.CompareTag("YellowLaddoo") &&
			MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.Yellow)
		{
			effect2Show = blastereffyellow;
			
		} else if(collider.CompareTag("OrangeLaddoo") &&
			MainGameX.Instance.Human.LaddooMec.LaddooPicked != LadooMec.LaddooType.Orange)
		{
			effect2Show = blasterefforange;
		}
		
		if(effect2Show != null) {
			LaddooScript laddooscript = collider.gameObject.GetComponent<LaddooScript>();
			laddooscript.OnHitBlasterCollider(effect2Show);
		}
	}
}
