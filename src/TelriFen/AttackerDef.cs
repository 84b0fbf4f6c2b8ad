/*
 * Empty serializable attacker definition, plus params whose CreateComponent hands themselves to a
 * new server-side Attacker.
 */
using System;
using Core;
using UnityEngine;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class AttackerDef : GameComponentDef
	{
	}

	[NetSerialize]
	public class AttackerParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.Attacker(this);
		}
	}
}
