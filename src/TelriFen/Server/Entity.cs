/*
 * Server-side networked entity built from EntityParams. It takes its network id from the params,
 * reserves room for one component per definition, and holds the position for the game logic. Each
 * component adds itself to Components in its constructor, and GameComponent finds its definition
 * at the same index in Def.Components. Position changes go through SetPos, which can broadcast
 * OnUpdatePos; a received OnUpdatePos is stored without being sent on. On destruction the callback
 * fires once, components are destroyed without network messages, and the entity must already have
 * left its scene.
 */
#define LOG_TRACE
#define ASSERT_ON

using System;
using System.Linq;
using System.Collections.Generic;
using Core;
using Core.Server;

namespace TelriFen.Server
{
    /// <summary>
    /// A networked game entity made up of components.
    /// </summary>
    public sealed class Entity : NetObj
    {
        public List<GameComponent> Components;
        public Action<Entity> OnDestroyEntity;
        public Worker Worker;
        public Attackee Attackee;
        public Attacker Attacker;
        public Rigbody Body;
        private Scene scene;
        private Pos pos;

        #region Ctors
        public Entity(EntityParams p) : base(p.IdNetwork)
        {
            Components = new List<GameComponent>(p.Def.Components.Count);
            Def = p.Def;
        }
        #endregion
        #region Properties
        public EntityDef Def { get; private set; }
        /// <summary>
        /// Null when Body is not a Mover.
        /// </summary>
        public Mover Mover { get { return Body as Mover; } }
        #endregion

        #region Object overrides
        protected override void OnDestroy()
        {
            if (OnDestroyEntity != null)
            {
                OnDestroyEntity(this);
                OnDestroyEntity = null;
            }

            foreach (GameComponent component in Components)
            {
                component.DestroyWithoutNetworkMsg();
            }

            base.OnDestroy();

            // Scene must be set back to null before destruction finishes, or this assert fires.
            Assert(!IsInScene);
        }
        #endregion

        #region BaseObj overrides
        protected override string ParentName { get { return Def.Name; } }
        #endregion
        #region Scene Management

        public bool IsInScene { get { return scene != null; } }

        public Scene Scene
        {
            get { return scene; }
            set
            {
                if (scene != value)
                {
                    scene = value;
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Position is stored in the server because it is core game logic/state data
        /// </summary>
        public Pos Pos { get { return pos; } }

        public void SetPos(Pos posNew, bool sendNetworkMsg)
        {
            pos = posNew;
            if (sendNetworkMsg)
            {
                Send(Msgs.OnUpdatePos, pos);
            }
        }
        #endregion

        #region Message Receivers

        [MsgReceiver(Msgs.OnUpdatePos)]
        public void OnUpdatePos(Pos pos)
        {
            // Passing false keeps the received position from being sent back out as another
            // OnUpdatePos.
            SetPos(pos, false);
        }
        #endregion
    }
}
