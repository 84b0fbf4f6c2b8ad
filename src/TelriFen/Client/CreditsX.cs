/*
 * Client side of the credits screen: OnPostInit stores the panel and main menu that Show and
 * OnClick use, so it must run before either. Def reads through Script on each access, and a click
 * on the main-menu button closes the credits screen.
 */
using UnityEngine;

using Core;
using Core.Client;
using Core.Server.Net;

namespace TelriFen.Client
{
	public class CreditsX : GameComponentX
	{
		#region Constructors

		public CreditsX( CreditsScript script )
		{
			this.Script = script;
		}

		#endregion
		
		public CreditsScript	Script;
		
		public CreditsDef Def { get { return Script.CreditsDef; } }
		
		public MainMenuX 		MainMenu;

		private UIPanel			panelParent;
		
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
			case CreditsDef.ButtonTypes.BtnMainMenu:
				MainMenu.EnableCreditsScreen( false );
				break;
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
