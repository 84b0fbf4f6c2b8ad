using UnityEngine;

public class GoldCoinRotateScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Each coin gets its own speed between 150 and 240 degrees per second, so neighbouring
		// coins do not spin in step.
		AngleRotationPerSecond = Random.Range(150f, 240f);
	}
	 float AngleRotationPerSecond;
	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.up, AngleRotationPerSecond * Time.deltaTime);
	}
}
