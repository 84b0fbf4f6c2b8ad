#define LOG_TRACE
#define ASSERT_ON

using TelriFen.Client;
using UnityEngine;
using System;
using Core;
using Core.Client;
using Network;

namespace TelriFen.Client
{
    /// <summary>
    /// Abstract base for corresponding server side components
    /// </summary>
    public abstract class GameComponentX : UniObjX
    {

		protected GameComponentX()
        {
        }

		public virtual void OnInitParams(GameComponentParams p)
		{
			
		}

		public virtual void OnInitEnd()
		{
			
		}

		public override void Destroy()
		{
			// A component may only be destroyed while its entity is being destroyed.
			ClientObj.Assert(Entity.LifetimeState == LifetimeStates.BeingDestroyed);
			base.Destroy();
		}

		#region Custom API

		// These `On` methods are called by EntityFactoryX while it initializes the component.
		// It should return quickly and no asserts expected

		/// <summary>
		/// Initialize before OnInitParams() is called
		/// </summary>
		public void OnInitEarly(EntityX entityX, GameComponentScriptBase component)
		{
			Entity = entityX;
			ComponentScript = component;
		}

		#endregion


		#region  Properties

		public EntityX Entity { get; private set; }

		public GameComponentScriptBase ComponentScript { get; private set; }
		public GameComponentDef ComponentDef { get { return ComponentScript.GameComponentDef; } }

		#endregion


		#region Object overrides

		public override object TraceContext { get { return ComponentScript; } }

        #endregion

		#region BaseObj overrides

		protected override string ParentName { get { return Entity.Def.Name; } }

		public override GameObject GameObject { get {  return ComponentScript.gameObject; } }
		#endregion

		public void DestroyFromUnity()
		{
			// This guard matters because destroying the entity destroys its components in turn.
			if (!IsDestroyed)
			{
				Entity.Destroy();
			}
		}

		#region Child component accessors

		/// <summary>
		/// These delegate to the entity, so every sibling component sees the same instances.
		/// </summary>
		public AttackeeX Attackee { get { return Entity.Attackee; } }
		public AttackerX Attacker { get { return Entity.Attacker; } }
		public RigbodyX Rigbody { get { return Entity.Rigbody; } }

		/// <summary>
		/// We only have one mover instance on a client, which is used for prediction
		/// </summary>
		public MoverX Mover { get { return Entity.Mover; } }
		#endregion
	}
}
