/*
 * Server-side base for entity components. The constructor attaches the component to the parent
 * entity named in its params. Position, definition and sibling components are all read through
 * that entity, and Destroy asserts that the entity itself is being destroyed.
 */
using System;
using Core;
using Core.Server;

namespace TelriFen.Server
{
    /// <summary>Base class for all game components</summary>
    public abstract class GameComponent : NetObj
    {
        #region Ctors
        public GameComponent(GameComponentParams p) : base(p.IdNetwork)
        {
            Entity = p.Parent;
            // p.Parent must be set before construction, and the order of these adds fixes the
            // index that GameComponentDef uses.
            Entity.Components.Add(this);
		}
        #endregion

		#region Properties
		public Pos Pos { get { return Entity.Pos; } set { Entity.SetPos(value, true); } }

        public Entity Entity { get; set; }
		#endregion

		#region Object Overrides
		public override void Destroy()
		{
			ServerObj.Assert(Entity.LifetimeState == LifetimeStates.BeingDestroyed);
			base.Destroy();
		} 
		#endregion
		#region BaseObj methods
		public virtual void OnInitEnd(GameComponentParams p)
        {
        }

        public virtual void OnEntityPlaced(GameComponentParams p)
        {
        }
        #endregion

		#region BaseObj overrides

		protected override string ParentName { get { return Entity.Def.Name; } }

		#endregion

		public virtual GameComponentDef GameComponentDef
		{
			get
			{
				// The definition is found by position: the third component added gets
				// Def.Components[2], so components must be created in definition order.
				int index = Entity.Components.IndexOf(this);
                return Entity.Def.Components[index];
			}
		}

		#region Child component accessors

		public Attackee Attackee { get { return Entity.Attackee; } }
		public Attacker Attacker { get { return Entity.Attacker; } }
		public Rigbody Body { get { return Entity.Body; } }
		public Mover Mover { get { return Entity.Mover; } }
		#endregion
	}
}
