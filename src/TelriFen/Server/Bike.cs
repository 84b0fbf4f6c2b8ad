/*
 * Server-side bike component that takes its definition from the params and does nothing when
 * initialization ends.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class Bike : GameComponent
	{
		public BikeDef Def { get; private set; }
		//======================================================================
		public Bike(BikeParams p)
		:base(p)
		{
			Def = p.Def as BikeDef;
		}
		public override void OnInitEnd(GameComponentParams p)
		{
		}

	}
}
