/*
 * Client wrapper around a Unity Rigidbody. At init it caches the transform and rigidbody, turns on
 * interpolation, and starts an update every 0.1 that reports x,y position changes to the entity.
 * MoverX builds on the cached Rigidbody and the ground check.
 */
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    using TimelineEvents = Core.TimelineEvents;

    public class RigbodyX : GameComponentX
    {
                       public  Transform            Transform;
                       public  Rigidbody            Rigidbody;

                                /// <summary>
                                /// Last x,y reported to the entity; z is not tracked.
                                /// </summary>
                                Vector2             posPrevious;

        public RigbodyX(RigbodyScriptBase script)
        {
            Def = script.RigbodyDef;
        }
        
		public RigbodyDef Def
        {
            get;
            private set;
        }

        public bool IsMoving
        {
            get;
            private set;
        }

        /// <summary>
        /// A GameObject without a rigidbody is a fatal error. Interpolation smooths the body's
        /// rendered motion between physics steps.
        /// </summary>
        public override void OnInitEnd()
        {
            Transform           = GameObject.transform;
            Rigidbody           = GameObject.rigidbody;
            if (Rigidbody == null)
            {
                FatalError("Entity must have either a rigidbody component because it has a BodyScript: " + Entity.ToString());
            }

            Core.Client.ClientObj.Assert(Rigidbody != null);

            Rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
            BaseObjX.Timeline.AddEvent(Update);
			base.OnInitEnd();
        }

        /// <summary>
        /// Reports a new position only when x or y changed since the last tick. IsMoving reflects
        /// only the last tick, and motion along z alone counts as not moving.
        /// </summary>
        private float Update()
        {
            if (Transform.position.x != posPrevious.x || Transform.position.y != posPrevious.y)
            {
                posPrevious.x       = Transform.position.x;
                posPrevious.y       = Transform.position.y;
                IsMoving  = true;
                Entity.OnPosUpdatedByPhysicsEngine(posPrevious.ToPos());
            }
            else
            {
                IsMoving = false;
            }
            return 0.1f;
        }

		/// <summary>
		/// True when a downward ray from the rigidbody's position hits any collider within
		/// heightAllowed units.
		/// </summary>
		public bool CheckIsOnGround(float heightAllowed)
		{
			RaycastHit hit;
			if (Physics.Raycast(Rigidbody.position, new Vector3(0,-1,0), out hit, heightAllowed))
			{
				return true;
			}
			return false;
		}
	}
}
