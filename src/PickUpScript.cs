using UnityEngine;
using System.Collections;
using TelriFen.Client;

//Attached to Bonus/Boost/Destruction Prefabs

public class PickUpScript : MonoBehaviour {

	public GameObject	PfDestructionFx;
	GameObject			destructionFx;
	public	UILabel		Abitext;
	
	float	levitationOffset;
	float	posY;
	
	// Use this for initialization
	void Start () {
		// The bobbing swings 0.2 above and below this height.
		posY = transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {}

	void FixedUpdate()
	{
		// The phase grows 3 per second and the sine repeats every 4, so one bob takes about 1.33
		// s.
		levitationOffset += 3 * Time.deltaTime;
		transform.position = new Vector3(transform.position.x, posY + 0.2f * Mathf.Sin(levitationOffset * Mathf.PI / 2), transform.position.z);
	}

	/*
	 * Called when the Collider Obstacle is hit
	 */
	void OnTriggerEnter(Collider collider){ 
		// A pickup that overlaps a blocker is removed instead of being collected.
		if(collider.CompareTag("Death") || collider.CompareTag("Farmer") || collider.CompareTag("Haystack"))
		{
			Destroy(this.gameObject);
		}
		else if (collider.CompareTag ("Hero")) {
			OnHit(collider.gameObject.transform);
   		}	
	}
	
	//called when the hero picks this item up
	public void OnHit(Transform col)
	{
		if (PfDestructionFx != null) {
				destructionFx = Instantiate (PfDestructionFx, transform.position, Quaternion.Euler(0,0,0)) as GameObject;
		}   
 		// Unity adds "(Clone)" to the names of instantiated objects, so these match the spawned
 		// effect; a pickup without an effect has none to match.
 		if (destructionFx != null && destructionFx.gameObject.name == "DoublebonusExplose_Y(Clone)") {
			MainGameX.Disablemess=true;
		} 
		if (destructionFx != null && destructionFx.gameObject.name == "TntExplose_Y(Clone)") {
			MainGameX.Disablemess=true;
		} 
 		StartCoroutine(Explode());
	}
	
	IEnumerator DisableLaddooBlastsMess()
	{
		yield return  new WaitForSeconds(2.0f);
		GameScreenX.LaddooBlastsMess.SetActive(false);
	}

	IEnumerator	Explode()
	{
		// The pickup is only hidden for one second, never destroyed here, and its meshes then show
		// again.
		foreach (MeshRenderer mesh in GetComponentsInChildren<MeshRenderer>()) {
				mesh.enabled = false;
		} 
		yield return  new WaitForSeconds(1.0f);
		DestroyObject (destructionFx);
		foreach (MeshRenderer mesh in GetComponentsInChildren<MeshRenderer>()) {
			mesh.enabled = true;
		} 
 	}
 
	
	void OnDestroy(){ }
	
}
