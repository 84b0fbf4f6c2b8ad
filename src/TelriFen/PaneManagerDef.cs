/*
 * Empty definition for the pane manager; it adds no fields to GameComponentDef.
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

	public class PaneManagerDef : GameComponentDef
	{
		


		public PaneManagerDef()
		{

		}

	};
}
