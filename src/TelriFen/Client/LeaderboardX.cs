/*
 * Client leaderboard component that takes its button type from the script's LeaderboardDef.
 * OnPostInit stores the parent panel and main menu, and looks up the Facebook console and
 * leaderboard components on its GameObject. It then asks the App42 score board service for the top
 * rankers, with fbleader as the callback. OnClick and Show both rely on fields that OnPostInit
 * sets, so it has to run before them.
 */
namespace TelriFen.Client
{
	using UnityEngine;

	public class LeaderboardX : GameComponentX
	{
		public LeaderboardDef Def { get; private set; }
		public LeaderboardX(Leaderboardscript script)
		{
			Def = script.LeaderDef;
		}

		public MainMenuX MainMenu;
		private UIPanel panelParent;
		public InteractiveConsole fbint;
		public UnityLeaderboard fbleader;

		public override void OnInitEnd()
		{
			base.OnInitEnd();


		}


		public void OnPostInit(UIPanel parent, MainMenuX mainmenu)
		{
			panelParent = parent;
			MainMenu = mainmenu;


			fbint = GameObject.GetComponent<InteractiveConsole>();
			fbleader = GameObject.GetComponent<UnityLeaderboard>();
			
			
			com.shephertz.app42.paas.sdk.csharp.game.ScoreBoardService scoreBoardService = null;
			Constants tempConstants = new Constants();

			scoreBoardService = com.shephertz.app42.paas.sdk.csharp.App42API.BuildScoreBoardService();
			// Requests the first 10 rankers for the game name taken from Constants; the results
			// are handed to fbleader.
			scoreBoardService.GetTopNRankers(tempConstants.gameName, 10, fbleader);
			fbleader.leaderBoardButton = true;

		}

		public void OnClick()
		{
			// BtnGlobal has no action here, and a value outside the four listed types is reported
			// through Error.
			switch (Def.ButtonType)
			{
				case LeaderboardDef.ButtonTypes.BtnConnecttoFacebook:	



					Debug.Log("facebook");

					// Login is called only when there is no active session, so clicking again
					// while logged in does nothing.
					if (!FB.IsLoggedIn)
					{
						fbint.CallFBLogin();
					}


					break;
				case LeaderboardDef.ButtonTypes.BtnFriends:			

				fbint.CallAppRequestAsFriendSelector();

					break;
				case LeaderboardDef.ButtonTypes.BtnGlobal:
					
					break;
				case LeaderboardDef.ButtonTypes.BtnMainMenu:
					// Passing true shows the main menu and has leaderBoardAnimations slide the
					// buttons back.
					MainMenu.DisableLeaderboardScreen (true);

					break;
				default:
					Error("Unknown Widget");
					break;
			}

		}

		public void Show(bool show)
		{
			panelParent.gameObject.SetActive(show);
		}
	}
}
