/*
 * Drives one collectible laddoo. It bobs in place until a magnet trigger makes the human player
 * its Target, then moves toward that player each physics step. Touching the hero spawns a pickup
 * effect and hides the laddoo. Hazard tags only hide it. OnHitBlasterCollider shakes it with
 * iTween, then spawns the blast effect and hides it.
 */
using UnityEngine;
using System.Collections;

public class LaddooScript : MonoBehaviour {
	public GameObject ladooeffects;
	public GameObject blastingeffect;

	void Start () {
		shakeit = false;
		shaketime = 0.3f;
		posY = transform.position.y;
		levitationOffset = Random.Range (1, 100);
	}
	void Update () {

	}

	float shaketime;
	bool shakeit;
	bool isProcessed;
	GameObject Target;
	float levitationOffset;
	float posY;
	void FixedUpdate()
	{
		if (Target != null) {
						// Each step closes 30% of the x gap, the whole y gap less 0.5, and 5% of
						// the z gap. For example, a 10-unit x gap moves 3 units. Translate works
						// in local space here.
						var dir_vec = new Vector3 ((Target.transform.position.x - transform.position.x) * 0.3f, (Target.transform.position.y - transform.position.y + -0.5f) * 1, (Target.transform.position.z - transform.position.z) * 0.05f);
						transform.Translate (dir_vec);
				} else {
			levitationOffset += 2*Time.deltaTime;
			// Bobs 0.2 units around the start height. The phase grows by 2 per second, so one sine
			// period lasts 2 seconds, and the random starting phase keeps laddoos out of step.
			transform.position = new Vector3(transform.position.x, posY + 0.2f * Mathf.Sin(levitationOffset*Mathf.PI/2), transform.position.z);
		}
	}

	void OnTriggerEnter( Collider collider) {
		if(collider.CompareTag("Hero")) {
			Instantiate(ladooeffects, new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,gameObject.transform.position.z+1.5f), Quaternion.identity);
			gameObject.SetActive(false);
			// With carpetBlastDisable set, the laddoo still vanishes but is not reported to
			// LadduCollectionTests.
			if(!TelriFen.Client.ControllerX.carpetBlastDisable)
			{

				LadduCollectionTests.Instance.GetLaddoFromPlayer(collider.gameObject.transform.position,gameObject.tag);

			}
		}
		else if(collider.CompareTag("BlasterCollider")) {
			Debug.Log("BlasterCollider .........................................");
		}
		else if (collider.CompareTag("Death"))
		{
			gameObject.SetActive(false);
		}
		else if(collider.CompareTag("Farmer"))
		{
			gameObject.SetActive(false);
		}
		else if(collider.CompareTag("blaster"))
		{
			gameObject.SetActive(false);
		}
		else if(collider.CompareTag("Haystack"))
		{
			gameObject.SetActive(false);
		}
		else if(collider.CompareTag("Magnet"))
		{
			// isProcessed stops later magnet triggers from reassigning Target.
			if(!isProcessed){
				
				Target = TelriFen.Client.MainGameX.Instance.Human.GameObject;
				isProcessed = true;

			}
		}
	}
	public void OnHitBlasterCollider(GameObject pfBlasterEffect){
		// shakeit guards against restarting the shake, and it is never reset, so each laddoo
		// shakes at most once.
		if(!shakeit&&!TelriFen.Client.ControllerX.carpetBlastDisable)
		{
			blastingeffect=pfBlasterEffect;
			shakeit=true;
			StartCoroutine(Shake());
		}
	}

	IEnumerator Shake()
	{
		iTween.ShakePosition(gameObject, Vector3.one * 0.1f, shaketime);
		yield return new WaitForSeconds(shaketime);
		if(blastingeffect)
		{
		Instantiate(blastingeffect,gameObject.transform.position,Quaternion.identity);
		gameObject.SetActive(false);
		}
	}
}
