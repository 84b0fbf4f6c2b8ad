using UnityEngine;

public class MagnetCubeScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Destroyed on the first frame the hero has no magnet.
		if (!TelriFen.Client.MainGameX.Instance.Human.IsMagnetAttached) {
				Destroy (gameObject);
		}
	}
}
