/*
 * Keeps a static Instance and routes analytics through the FlurryScript on the same object. A
 * session opens in Start and closes on quit, and game-over stats are gathered into a dictionary
 * and logged as a single Stats event.
 */
using UnityEngine;
using System.Collections.Generic;
using TelriFen.Client;

public class PluginManager : MonoBehaviour {

	// Singleton
	public static PluginManager Instance { get; private set; }
		
	FlurryScript flurry;
	int LastNotificationId;

	void Start ()
	{
		// Instance stays null until this Start runs.
		Instance = this;

		// FLURRY (Stats)
		flurry = GetComponent<FlurryScript>();
		OnStartSession("Game Launched");
	}

	void Update(){
	}

	void OnStartSession(string eventMsg)
	{
		flurry.OnStartSession(eventMsg);
	}
	
	void OnEndSession(string eventMsg)
	{
		flurry.OnEndSession(eventMsg);
	}
	
	public void OnGameOver()
	{
		Dictionary<string, string> eventStats = new	Dictionary<string, string> ();
		
		// The dictionary starts empty. OnSessionEnds receives it by ref, and whatever it holds
		// afterward is logged.
		MainGameX.Instance.OnSessionEnds (ref eventStats);
        LogEvent("Stats", eventStats);
	}
	
	public void	LogEvent(string eventMsg)
	{
		flurry.LogEvent (eventMsg);
	}
	
	public void	LogEvent(string eventid, Dictionary<string, string> stats)
	{
		flurry.LogEvent (eventid, stats);
	}
	
	void OnApplicationQuit()
	{
		OnEndSession("Game Exit");
	}
}
