/*
 * Patroller settings, plus the params factory that builds the server Patroller.
 */
using System;

namespace TelriFen
{
    [Serializable]
    [NetSerialize]
    public class PatrollerDef : GameComponentDef
    {
        /// <summary>
        /// Distance on each side of the placement x: a range of 5 at x 10 gives limits of 5 and 15.
        /// A range of 0 or less turns patrolling off.
        /// </summary>
        public float PatrolRange;
    }

    [NetSerialize]
    public class PatrollerParams : GameComponentParams
    {
        public override Server.GameComponent CreateComponent()
        {
            return new Server.Patroller(this);
        }
    }
}
