/*
 * Declares which options widget a component is.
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

	public class OptionsDef : GameComponentDef
	{
		public enum OptionsType
		{

			OptUnknown,
			OptMusic,
			OptSound,
			BtnCredits,
			BtnMainMenu,
			OptTutorial,
			BtnTutorial,
			BtnFBConnet,
			BtnHelp



		}

		/// <summary>
		/// Defaults to OptUnknown, for which neither OptionsX.OnClick nor OnSliderChange has a
		/// case.
		/// </summary>
		public OptionsType OptionType	= OptionsType.OptUnknown;

		public OptionsDef()
		{

		}

	};
}
