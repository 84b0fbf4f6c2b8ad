/*
 * Animates the leaderboard buttons from two one-shot flags on the main menu. When the open flag is
 * set, the three button tweens play forward. When the back flag is set, they play in reverse, and
 * one second later Disable shows the main menu and deactivates the leaderboards panel. Each flag
 * is cleared in the frame that handles it.
 */
using UnityEngine;
using System.Collections;

public class leaderBoardAnimations : MonoBehaviour {
	public UIButton btn_connectFB, btn_global, btn_friends;
	Leaderboardscript scr_Leaderboard;
	// Use this for initialization
	void Start () {
		scr_Leaderboard = this.gameObject.GetComponent<Leaderboardscript>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(scr_Leaderboard.Leaderboard.MainMenu.isClickedLeaderboards)
		{
			btn_global.GetComponent<TweenPosition>().Play(true);
			btn_friends.GetComponent<TweenPosition>().Play(true);
			btn_connectFB.GetComponent<TweenPosition>().Play(true);
			scr_Leaderboard.Leaderboard.MainMenu.isClickedLeaderboards = false;
		}
		
		if(scr_Leaderboard.Leaderboard.MainMenu.isClickedleaderboardBack)
		{
			scr_Leaderboard.Leaderboard.MainMenu.isClickedleaderboardBack = false;
			btn_global.GetComponent<TweenPosition>().Play(false);
			btn_friends.GetComponent<TweenPosition>().Play(false);
			btn_connectFB.GetComponent<TweenPosition>().Play(false);
			StartCoroutine("Disable");
		}
	}
	
	IEnumerator Disable()
	{
		yield return new WaitForSeconds(1);
		scr_Leaderboard.Leaderboard.MainMenu.ShowMainMenu(true);
		scr_Leaderboard.Leaderboard.MainMenu.panelLeaderboards.gameObject.SetActive(false);
	}
	
}
