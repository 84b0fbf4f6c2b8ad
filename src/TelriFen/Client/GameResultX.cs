/*
 * Client side of the game-result screen. The constructor takes the definition from the script, and
 * OnPostInit must then supply the panel and main menu before Show or OnClick run. OnClick acts on
 * the button type set in the definition: replay, close the result screen, or log the current
 * score.
 */
using UnityEngine;

using Core;
using Core.Client;
using Core.Server.Net;

namespace TelriFen.Client
{
	public class GameResultX : GameComponentX
	{
		#region Constructors
		public GameResultX( GameResultScript script )
		{
			Def = script.GameResultDef;
		}
		#endregion
		
		public GameResultDef 		Def { get; private set; }
		
		public MainMenuX 			MainMenu;

		private UIPanel				panelParent;
		
		public override void OnInitEnd()	
		{ 
			base.OnInitEnd();			
		}
		
		public void OnPostInit( UIPanel parent, MainMenuX mainmenu )
		{
			panelParent = parent;
			MainMenu = mainmenu;
		}
		
		public void OnClick()
		{
			switch ( Def.ButtonType )
			{
			case GameResultDef.ButtonTypes.BtnPlayAgain:
				MainMenu.PlayGame();
				break;
			case GameResultDef.ButtonTypes.BtnMainMenu:
				MainMenu.ShowGameResult( false );
				break;
			case GameResultDef.ButtonTypes.BtnSubmitScore:
				try
				{
					long inputScore = MainGameX.Instance.GetScore();
					Debug.Log( "Score is " + inputScore );
				}
				catch
				{
					Debug.Log( "Score must be an integer" );
				}
				break;
			// BtnLeaderboard has no case, so it lands here.
			default:
				Error( "Unknown Widget" );
				break;
			}
		}

		public void Show(bool show)
		{
			panelParent.gameObject.SetActive(show);
		}
	}
}
