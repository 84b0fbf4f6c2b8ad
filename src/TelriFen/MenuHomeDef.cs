/*
 * Holds the kind of home-menu button a widget represents, serialized with its component.
 */
#pragma warning disable
using System;

using UnityEngine;
using TelriFen;
using TelriFen.Server;
using UnityEngine.SocialPlatforms;
using Facebook.MiniJSON;
using Facebook.Unity;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]

	public class MenuHomeDef : GameComponentDef
	{

		public enum ButtonTypes
		{
			BtnPlay,
			BtnStore,
			BtnOptions,
			BtnCharacter,
			BtnUpgrades,
			BtnLeadeboards,
			BtnGameResult,
			BtnContinue,
			BtnEmpty,
			BtnRevive,
			BtnAchievements,
			BtnGameResultMainMenu,
			BtnReviveSkip,
			BtnBackHighScore,
			BtnTutorial,
			BtnQuit,
			BtnPlayAgain,
			Reload,
			DiwaliBlast,
			BangBang,
		}

		/// <summary>
		/// With no initializer an unset def means BtnPlay, value 0; members are numbered by
		/// position, so inserting one shifts every later value.
		/// </summary>
		public	ButtonTypes ButtonType;

		public MenuHomeDef()
		{

		}

	};
}
