/*
 * Singleton that restores normal game speed: StartGame sets Time.timeScale to 1, and so does
 * pressing A in any frame while mainpauseGame is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainPauseGame : MonoBehaviour {
	
	public bool mainpauseGame ; 
	static MainPauseGame instance = null;
	public static MainPauseGame Instance
	{
		get 
		{
			return instance;
		}
		set
		{
			instance = value;
		}
	}
	void Start () 
	{
		// Instance is assigned only in Start, so scripts that read it before this Start runs get
		// null.
		Instance = this;
		if(Instance == null)
		{
			Debug.LogError("Null at picking!");
		}
	}
	
	
	public void StopGame()
	{
		StartCoroutine (pause(2.2f));
	}
	

	IEnumerator pause(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	}
	
	
	
	public void StartGame()
	{
		Time.timeScale = 1f;
	}



		
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.A) && mainpauseGame == false) {
			Time.timeScale = 1f;
		}
	}

}
