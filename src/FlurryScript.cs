/*
 * Forwards session starts, session ends and named events, with or without string key-value stats,
 * to the FlurryAgent singleton, opening each session with the key held in FLURRY_API.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlurryScript : MonoBehaviour {
	
	public void OnStartSession(string eventMsg)
	{
		FlurryAgent.Instance.onStartSession(FLURRY_API);
		FlurryAgent.Instance.logEvent(eventMsg);
		FlurryAgent.Instance.onPageView();
	}
	
	public void OnEndSession(string eventMsg)
	{
		// The event is logged before the session ends so that it falls within that session.
		FlurryAgent.Instance.logEvent(eventMsg);
		FlurryAgent.Instance.onEndSession();
	}
	
	public void LogEvent(string eventMsg)
	{
		FlurryAgent.Instance.logEvent(eventMsg);
	}
	
	public void LogEvent(string eventid, Dictionary<string, string> stats)
	{
		FlurryAgent.Instance.logEvent(eventid, stats);
	}
	
	private string FLURRY_API = "YOUR_FLURRY_API_KEY"; 
	
}
