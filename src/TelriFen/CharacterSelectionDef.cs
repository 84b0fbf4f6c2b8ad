/*
 * Empty serializable selection definition, plus params whose CreateComponent builds a server-side
 * CharacterSelection from those same params.
 */
using System;
using UnityEngine;

using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class CharacterSelectionDef : GameComponentDef
	{
	}

	[NetSerialize]
	public class CharacterSelectionParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.CharacterSelection(this);
		}
	}
}
