/*
 * Empty rigid-body def, plus the factory for the server Rigbody; MoverDef and MoverParams derive
 * from these.
 */
using System;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class RigbodyDef : GameComponentDef
    {
    }

    [NetSerialize]
    public class RigbodyParams : GameComponentParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Rigbody(this);
        }
    }
}
