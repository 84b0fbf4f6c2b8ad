/*
 * Jumper settings, plus the params class whose CreateComponent builds the server Jumper; a
 * JumpHeight of 0 turns the timed jumps off.
 */
using System;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class JumperDef : GameComponentDef
    {
        public float JumpHeight = 3;    // Jump power, in multiples of 100.
        public float JumpRate = 4;      // Seconds between jumps.
    }

    [NetSerialize]
    public class JumperParams : GameComponentParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Jumper(this);
        }
    }
}
