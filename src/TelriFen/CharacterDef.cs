/*
 * Empty serializable character definition, plus params whose CreateComponent builds a server-side
 * Character from those params.
 */
using System;
using UnityEngine;

using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class CharacterDef : GameComponentDef
	{
	}

	[NetSerialize]
	public class CharacterParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.Character(this);
		}
	}
}
