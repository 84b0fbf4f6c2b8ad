/*
 * Definition data for a game-result widget, naming which of four buttons it is.
 */
using Core;
using Core.Server.Net;

using System;

namespace TelriFen
{
	[Serializable]	[NetSerialize]
	public class GameResultDef : GameComponentDef
	{
		public enum ButtonTypes
		{
			BtnPlayAgain,
			BtnLeaderboard,
			BtnSubmitScore,
			BtnMainMenu
		}
		
		public ButtonTypes 		ButtonType;
	}
}
