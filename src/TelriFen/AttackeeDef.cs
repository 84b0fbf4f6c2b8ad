/*
 * Serializable hit-point definition, plus params whose CreateComponent builds the server-side
 * Attackee from those same params.
 */
using System;
using Core;
using UnityEngine;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class AttackeeDef : GameComponentDef
	{
		public float HitPoints = 100;
	}

	[NetSerialize]
	public class AttackeeParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.Attackee(this);
		}
	}
}
