/*
 * Empty serializable camera definition, plus params whose CreateComponent builds a server-side
 * Camera from those params.
 */
using System;
using UnityEngine;

using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class CameraDef : GameComponentDef
	{
	}

	[NetSerialize]
	public class CameraParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.Camera(this);
		}
	}
}
