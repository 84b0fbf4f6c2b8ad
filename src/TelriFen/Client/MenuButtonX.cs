/*
 * Client wrapper for an in-game menu button: OnPostInit stores the GameScreenX and shows the
 * button, and a click then hides the game screen panel and opens the in-game menu.
 */
using TelriFen;
using TelriFen.Server;
using TelriFen.DefEnums;
using UnityEngine;
using net;
using TelriFen.Client;

namespace TelriFen.Client
{
	public class MenuButtonX : GameComponentX	{

		public GameScreenX GameScreen;

		public MenuButtonX(MenuButtonScript script)
		{
			Def = script.MenuButtonDef;
		}

		public MenuButtonDef Def { get; private set; }
		
		public override void OnInitEnd()
		{
			base.OnInitEnd();
		}

		public void Show(bool show)
		{
			NGUITools.SetActiveSelf(GameObject, show);
		}

		public void OnPostInit(GameScreenX screen)
		{
			GameScreen = screen;
			Show(true);
		}
		
		public void OnClick()
		{
			GameScreen.ShowGameScreenPanel(false);
			GameScreen.ShowInGameMenu(true);
		}
	}
}
