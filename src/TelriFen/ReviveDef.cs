/*
 * Names the revive button kinds; ButtonType defaults to BtnReviveByLaddoo, the 0 member, and
 * BtnGoToGameResult has no case in ReviveX.OnClick.
 */
#pragma warning disable
using System;

using UnityEngine;
using TelriFen;
using TelriFen.Server;


namespace TelriFen
{
	[Serializable]
	[NetSerialize]

	public class ReviveDef : GameComponentDef
	{

		public enum ButtonTypes
		{
			BtnReviveByLaddoo,
			BtnReviveByVideo,
			BtnReviveSkip,
			BtnGoToGameResult,
		}

		public	ButtonTypes ButtonType; 

		public ReviveDef()
		{

		}

	};
}
