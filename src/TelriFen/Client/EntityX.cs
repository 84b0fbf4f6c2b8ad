/*
 * Client-side wrapper that ties a Unity EntityScript to a networked object. It exposes the
 * script's definition and game object, and finds its attacker, attackee and rigid body by type in
 * its component list. When enabled without a network id it hands itself to EntityFactoryX.Create.
 * Received OnUpdatePos messages move both the script transform and any rigid body, and moves made
 * by the physics engine are sent out as that same message. On destruction the OnDestroyEntity
 * callback fires once, then the components are torn down without network messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    /// <summary>
    /// Used to specify a game/data entity on behalf of the server
    /// </summary>
    public class EntityX : UniObjX
    {
        public EntityScript Script;
        public Action<EntityX> OnDestroyEntity;

        public List<GameComponentX> Components;

        #region Ctors
        public EntityX(EntityScript script)
        {
            Script = script;
        }
        #endregion

        #region Properties

        public EntityDef Def { get { return Script.EntityDef; } }
        /// <summary>
        /// Each of these scans Components on every access and returns null when no component of
        /// that type exists; Components must be non-null before any of them is read.
        /// </summary>
        public AttackeeX Attackee { get { return Components.OfType<AttackeeX>().FirstOrDefault(); } }
        public AttackerX Attacker { get { return Components.OfType<AttackerX>().FirstOrDefault(); } }
        public RigbodyX Rigbody { get { return Components.OfType<RigbodyX>().FirstOrDefault(); } }
        /// <summary>
        /// We only have one mover instance on a client, which is used for prediction
        /// </summary>
        public MoverX Mover { get; set; }
        #endregion
        #region Unity

        protected override void OnDestroy()
        {
            if (OnDestroyEntity != null)
            {
                OnDestroyEntity(this);
                // The callback is cleared after it runs, so it fires only once even if OnDestroy
                // is reached again.
                OnDestroyEntity = null;
            }

            foreach (GameComponentX component in Components)
            {
                component.DestroyWithoutNetworkMsg();
            }

            base.OnDestroy();
        }
        #endregion

        #region BaseObjX

        public override object TraceContext { get { return Script; } }

        protected override string ParentName { get { return Def.Name; } }

        public override GameObject GameObject { get { return Script.gameObject; } }

        /// <summary>
        /// Hook to unity world
        /// </summary>
        public void OnEnable()
        {
            if (IdNetwork == 0)
                EntityFactoryX.Create(this);
        }

        public void OnInitParams(EntityParams p)
        {
            p.IdNetwork = IdNetwork;
            p.Pos = Script.transform.position.ToPos();
        }
        #endregion

        #region Message receivers

        [MsgReceiver(Msgs.OnUpdatePos)]
        public void OnUpdatePos(Pos pos)
        {
            Script.transform.position = pos.ToVector3();
            if (Rigbody != null)
            {
                Rigbody.Transform.position = pos.ToVector3();
            }
        }

        public void OnPosUpdatedByPhysicsEngine(Pos pos)
        {
            Send(Msgs.OnUpdatePos, pos);
        }
        #endregion
    }
}
