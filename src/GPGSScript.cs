/*
 * Starts and connects GPGSUnityPlugin, then polls its shared response string every frame. A
 * successful login sets the static login flag, and a login or an achievement load re-sends every
 * unlock in the plugin's achievement list.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;
using TelriFen;

public class GPGSScript : MonoBehaviour {

	// prefabs
	public GameObject prefabGPLogin;
	GameObject		  GPLogin;
	public static bool login;
	bool thereIsConnection;
	void Awake()
	{
		// The list is created in Awake, so it exists before Start runs and before any Update
		// iterates over it.
		GPGSUnityPlugin.achievementIDs=new List<AchievementID>();
		GPGSUnityPlugin.EnableDebugLog(true);
		GPGSUnityPlugin.StartPlay(true);
	}
	
	public void Login()
	{
	}

	void Start()
	{ 
		GPGSUnityPlugin.StartConnections();
		login=false;
	}

	void Update()
	{
		// A response of "\0" means nothing is pending. Any other response is handled once and then
		// reset to that marker at the end of the block.
		if(GPGSUnityPlugin.response != "\0"){
			if(GPGSUnityPlugin.response == "Score Submitted"){
			}
			else if(GPGSUnityPlugin.response == "Score Failed"){
				
			}
			else if(GPGSUnityPlugin.response == "LoginSuccess"){
				login=true;
				foreach(AchievementID AID in GPGSUnityPlugin.achievementIDs)
				{GPGSUnityPlugin.UnlockAchievementImmediate(AID);}
			}
			else if(GPGSUnityPlugin.response == "LoginFailed"){
				 login=false;
			}
			else if(GPGSUnityPlugin.response == "AchievementsLoaded"){
				foreach(AchievementID AID in GPGSUnityPlugin.achievementIDs)
				{GPGSUnityPlugin.UnlockAchievementImmediate(AID);
				}
			}
			
			GPGSUnityPlugin.response = "\0";
		}
	}

	void OnApplicationQuit(){
		GPGSUnityPlugin.StopPlay();
	}

	public void	UserInitiatedLogin ()
	{
		GPLogin = Instantiate(prefabGPLogin) as GameObject;
	}
}
