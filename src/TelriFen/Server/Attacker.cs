/*
 * Server-side attacker component that registers itself on its parent. It is its own damage source,
 * reporting its entity and itself through explicit IDamager members.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class Attacker : GameComponent, IDamager
	{
		public AttackerDef Def { get; private set; }
		//======================================================================
		public Attacker(AttackerParams p)
			: base(p)
		{
			p.Parent.Attacker = this;
			Def = p.Def as AttackerDef;
		}

		Entity IDamager.Entity { get { return this.Entity; } }
		Attacker IDamager.Attacker { get { return this; } }
	}
}
