/*
 * Weapon definition that adds nothing to WeaponDef and is marked for serialization like it.
 */
using System;
using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class SimpleWeaponDef : WeaponDef
	{
		public SimpleWeaponDef() : base() { }
	}
}
