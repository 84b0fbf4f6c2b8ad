/*
 * Server-side damageable component whose hit points start from its definition and drop with each
 * Damage call.
 */
using System;
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class Attackee : GameComponent
	{
		public AttackeeDef Def { get; private set; }
		public Action<DamageParams> OnKilled;
		public Action<DamageParams> OnPreDamage;
		public Action<DamageParams> OnPostDamage;
		//======================================================================
		public Attackee(AttackeeParams p)
			: base(p)
		{
			p.Parent.Attackee = this;
			Def = p.Def as AttackeeDef;
			this.HitPoints = Def.HitPoints;
		}

		public float HitPoints { get; private set; }
		/// <summary>
		/// Zero hit points or less is dead, as Damage treats it as a kill.
		/// </summary>
		public bool IsAlive { get { return this.HitPoints > 0; } }

		/// <summary>
		/// Invincible or already dead targets ignore damage. OnPreDamage sees the hit points before
		/// the subtraction and OnPostDamage sees them after. Example: 100 hit points taking 120
		/// drop to -20, so OnKilled runs if set; otherwise the entity is destroyed.
		/// </summary>
		public void Damage(DamageParams p)
		{
			if (this.Invincible)
				return;
			if (!this.IsAlive)
				return;
			if (this.OnPreDamage != null)
				OnPreDamage(p);
			this.HitPoints -= p.HitPoints;
			if (this.OnPostDamage != null)
				OnPostDamage(p);
			if (this.HitPoints <= 0)
			{
				if (this.OnKilled != null)
					OnKilled(p);
				else
					this.Entity.Destroy();
			}

		}
		public bool Invincible { get; set; }
	}
}
