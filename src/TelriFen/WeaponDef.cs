/*
 * Serializable weapon definition holding a range and a rate of fire.
 */
using System;
using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class WeaponDef
	{
		public float Range;
		public float RateOfFire;

		public WeaponDef() { }

	}
}
