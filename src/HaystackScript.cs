using UnityEngine;

/// <summary>
/// A haystack that the runner slides into is knocked out of the lane; the runner lives.
/// </summary>
public class HaystackScript : MonoBehaviour
{
	public float knockDistance = 3.0f;

	public void OnHit(Transform hero)
	{
		// Pushed away from the runner's lane, to the side the runner is not on.
		float side = transform.position.x >= hero.position.x ? 1.0f : -1.0f;
		transform.position += new Vector3(side * knockDistance, 0, 0);
	}
}
