/*
 * Definition data for a credits widget: which button it is.
 */
using Core;
using Core.Server.Net;
using System;

namespace TelriFen
{
	[Serializable]	[NetSerialize]
	public class CreditsDef : GameComponentDef
	{
		public enum ButtonTypes
		{
			BtnMainMenu
		}
		
		public ButtonTypes 		ButtonType;
	}
}
