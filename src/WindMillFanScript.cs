using UnityEngine;

public class WindMillFanScript : MonoBehaviour {

    public float AngleRotationPerSecond = 0f;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns around the local X axis at a frame-rate independent number of degrees per second.
        transform.Rotate(Vector3.right, AngleRotationPerSecond * Time.deltaTime);
	}
}
