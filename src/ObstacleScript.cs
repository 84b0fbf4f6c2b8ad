using UnityEngine;

public class ObstacleScript : MonoBehaviour {

	public GameObject PrefabObstacle;
	GameObject Obstacle;
	
	// Use this for initialization
	void Start () {
		// Instantiate and position new Obstacler to spawn point
		Obstacle = Instantiate (PrefabObstacle, gameObject.transform.position, Quaternion.identity) as GameObject;
		// Reapplying the scale after parenting keeps the prefab's own local scale, not one
		// adjusted to the parent.
		Vector3 scale = Obstacle.transform.localScale;
		Obstacle.transform.parent = gameObject.transform;
		Obstacle.transform.localScale = scale;
		Obstacle.transform.localRotation = PrefabObstacle.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/*
	 * Called when the Collider Obstacle is hit
	 */
	void OnTriggerEnter(Collider collider){ 
	}
	
	
	void OnEnable()
	{
		// Null until Start has spawned the child.
		if (Obstacle != null)
		{
			Obstacle.SetActive(true);
		}
	}
}
