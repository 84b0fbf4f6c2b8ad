/*
 * Serializable definition holding three float bike fields, plus params whose CreateComponent
 * builds a server-side Bike from those params.
 */
using System;
using Core;
using UnityEngine;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class BikeDef : GameComponentDef
	{
		public float MaxVelocity;
        public float Accelaration;
        public float CheckUpdateJump;
    }

    [NetSerialize]
	public class BikeParams : GameComponentParams
	{
		public override Server.GameComponent CreateComponent()
		{
			return new Server.Bike(this);
		}
	}
}
