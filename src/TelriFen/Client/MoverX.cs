/*
 * Client movement for bodies steered by the server: MoveInDirection messages set a sideways
 * velocity step, and a timeline update applies that step every 0.02 while the body is near the
 * ground.
 */
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    using ForceMode     = UnityEngine.ForceMode;
    using TileDir       = Core.TileDir;

    public class MoverX : RigbodyX
    {
        Vector3 move;
        
        public MoverX(MoverScript script)
            : base(script)
        {
            Def = script.MoverDef;
        }

        public MoverDef Def
        {
            get;
            private set;
        }

        public override void OnInitEnd()
        {
            base.OnInitEnd();

            BaseObjX.Timeline.AddEvent(Update);
        }


        /// <summary>
        /// Adds move as a velocity change each tick while a downward ray of length 1 hits
        /// something. In the air nothing is added.
        /// </summary>
        private float Update()
        {
            if (CheckIsOnGround(1.0f))
            {
                Rigidbody.AddForce(move, ForceMode.VelocityChange);
            }
            return 0.02f;
        }

        [MsgReceiver(Msgs.MoveInDirection)]
        public void MoveInDirection(TileDir dir)
        {
            // Only Right and Left set move, to +0.35 or -0.35 on x. Any other direction, including
            // None, leaves the last move in place.
            switch (dir)
            {
                case TileDir.Right: move.Set(0.35f, 0.0f, 0.0f); break;
                case TileDir.Left: move.Set(-0.35f, 0.0f, 0.0f); break;
            }
        }
    }
}
