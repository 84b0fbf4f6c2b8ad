/*
 * Client side of an NPC: it keeps its script, reads NpcDef through it, and forwards physics
 * contacts to the server side.
 */
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{

    public class NpcX : GameComponentX
    {
        public NpcScript Script;

        public NpcX(NpcScript script)
        {
            Script      = script;
        }
        
        public NpcDef Def
        {
            get
            {
                return Script.NpcDef;
            }
        }
            
        public override void OnInitEnd()
        {
            base.OnInitEnd();
        }

        /// <summary>
        /// Only contacts with objects that carry a RigbodyScriptBase are forwarded, as an
        /// OnCollision message holding their Rigbody; the server Npc receives this message to apply
        /// contact damage.
        /// </summary>
        public void OnCollisionEnter(Collision collision)
        {
            RigbodyScriptBase script = collision.collider.GetComponent<RigbodyScriptBase>();
            if (script != null)
            {
                Send(Msgs.OnCollision, script.Rigbody);
            }
        }
    }
}
