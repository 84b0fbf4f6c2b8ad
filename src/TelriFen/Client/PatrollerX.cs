/*
 * The client side of a patroller only holds its script and reads PatrollerDef through it on each
 * access; the patrol logic lives in the server Patroller.
 */
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{

    public class PatrollerX : GameComponentX
    {
        public PatrollerScript Script;

        public PatrollerX(PatrollerScript script)
        {
            Script      = script;
        }

        public PatrollerDef Def
        {
            get
            {
                return Script.PatrollerDef;
            }
        }

        public override void OnInitEnd()
        {
            base.OnInitEnd();
        }
    }
}
