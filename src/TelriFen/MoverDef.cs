/*
 * Mover adds no settings to RigbodyDef; MoverParams only changes the created server component to a
 * Mover.
 */
using System;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class MoverDef : RigbodyDef
    {

    }

    [NetSerialize]
    public class MoverParams : RigbodyParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Mover(this);
        }
    }
}
