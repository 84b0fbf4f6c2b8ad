/*
 * Serializable definition whose ButtonType selects which action LeaderboardX.OnClick takes.
 */
namespace TelriFen
{
	using System;

	[Serializable,NetSerialize]
	public class LeaderboardDef : GameComponentDef
	{
		public ButtonTypes ButtonType;

		public enum ButtonTypes
		{
			BtnConnecttoFacebook,
			BtnFriends,
			BtnGlobal,
			BtnMainMenu,
		}
	}
}
