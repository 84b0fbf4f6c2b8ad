/*
 * Client half of a jumping entity: each Jump message, which the server Jumper sends on its timer,
 * pushes the entity's rigidbody straight up.
 */
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    using ForceMode         = UnityEngine.ForceMode;
    using TimelineEvents    = Core.TimelineEvents;

    public class JumperX : GameComponentX
    {
        public RigbodyX         Rigbody;
        
        public JumperX(JumperScript script)
        {
            Def     = script.JumperDef;
        }

        public JumperDef Def
        {
            get;
            private set;
        }

        /// <summary>
        /// Takes the Rigbody component of the same entity; a jumper without one stops with a fatal
        /// error.
        /// </summary>
        public override void OnInitEnd()
        {
            base.OnInitEnd();

            Rigbody = base.Rigbody;
            if (Rigbody == null)
            {
                FatalError("Jumper must have a Rigbody script: " + Entity.ToString());
            }
        }
      
        /// <summary>
        /// The force is 100 times JumpHeight on y, so the default of 3 gives an upward force of 300
        /// in the default force mode.
        /// </summary>
        [MsgReceiver(Msgs.Jump)]
        public void OnJump()
        {
            Rigbody.Rigidbody.AddForce(new Vector3(0.0f, 100.0f * Def.JumpHeight, 0.0f));
        }
    }
}
