using System;
using System.Collections.Generic;
using UnityEngine;
using com.shephertz.app42.paas.sdk.csharp;
using com.shephertz.app42.paas.sdk.csharp.game;

/// <summary>
/// Receives the App42 score board's answers. leaderBoardButton marks a pending top-ranker
/// request and saveButton a pending score save; success holds the last save's outcome.
/// </summary>
public class UnityLeaderboard : MonoBehaviour, App42CallBack
{
	public bool leaderBoardButton;
	public bool saveButton;
	public string success = string.Empty;

	public void OnSuccess(object response)
	{
		if (saveButton)
		{
			saveButton = false;
			success = "Score submitted";
			Debug.Log("Leaderboard: " + success);
		}
		var rankers = response as List<Score>;
		if (leaderBoardButton && rankers != null)
		{
			leaderBoardButton = false;
			Debug.Log("Leaderboard: top " + rankers.Count);
			for (int i = 0; i < rankers.Count; i++)
			{
				Debug.Log("Leaderboard: " + (i + 1) + ". " + rankers[i].UserName + " " + rankers[i].Value);
			}
		}
	}

	public void OnException(Exception exception)
	{
		leaderBoardButton = false;
		saveButton = false;
		success = exception.Message;
		Debug.Log("Leaderboard: " + exception.Message);
	}
}
