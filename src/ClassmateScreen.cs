/*
 * Each time it is enabled, it waits three seconds of game time, calls
 * PaneManagerX.Instance.PlayGame, then deactivates its own GameObject.
 */
using UnityEngine;
using System.Collections;
using TelriFen.Client;
public class ClassmateScreen : MonoBehaviour 
{

	private UILabel lblTimer;

	private float startTime; 

	// Use this for initialization
	void Start () 
	{
	}
	
	void OnEnable()
	{
		
		StartCoroutine("RunGame");

	}
	
	void OnDisable()
	{
	}
	
	IEnumerator RunGame()
    {
		yield return new WaitForSeconds(3);
		
		PaneManagerX.Instance.PlayGame();

		gameObject.SetActive(false);
    }
}
