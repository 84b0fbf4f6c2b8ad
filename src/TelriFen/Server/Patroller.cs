/*
 * Server-side patrol. On placement it fixes a band of PatrolRange on each side of the starting x.
 * Then, every 0.1, it steers the entity's Mover back toward the band, or picks a random side when
 * the Mover is idle inside it. Init needs a Mover on the same entity; without one it stops with a
 * fatal error.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
    public class Patroller : GameComponent
    {
        private float           patrolLeftLimit;
        private float           patrolRightLimit;
        public Mover            Mover;

        public Patroller(PatrollerParams p)
            : base(p)
        {
            Def = p.Def as PatrollerDef;
        }

        public PatrollerDef Def
        {
            get;
            private set;
        }

        public override void OnInitEnd(GameComponentParams p)
        {
            Mover       = Entity.Mover;

            if (Mover == null)
            {
                FatalError("Patroller must have a Mover script: " + Entity.ToString());
            }
            base.OnInitEnd(p);
        }

        /// <summary>
        /// The limits are fixed from the position at placement, so a range of 3 at x 10 gives 7 to
        /// 13. With a range of 0 or less, no update runs.
        /// </summary>
        public override void OnEntityPlaced(GameComponentParams p)
        {
            if (Def.PatrolRange > 0)
            {
                patrolLeftLimit     = Pos.x - Def.PatrolRange;
                patrolRightLimit    = Pos.x + Def.PatrolRange;
				BaseObj.Timeline.AddEvent (UpdatePatrol);
            }
        }

        /// <summary>
        /// Past a limit, the patroller turns back. Inside the band it keeps its current direction,
        /// and only when the mover has stopped does it pick Right or Left with equal odds from
        /// Next(2). Because Mover.MoveInDirection ignores repeats, calling it every tick while
        /// outside the band sends one message.
        /// </summary>
        private float UpdatePatrol()
        {
            Pos pos = Pos;
            if (pos.x > patrolRightLimit)
            { 
                Mover.MoveInDirection ( Core.TileDir.Left);
            }
            else if (pos.x < patrolLeftLimit)
            {
                Mover.MoveInDirection ( Core.TileDir.Right);
            }
            else if (!Mover.IsMoving)
            {
                Mover.MoveInDirection ((BaseObj.Random.Next (2) == 0) ? Core.TileDir.Right : Core.TileDir.Left);
            }
            return 0.1f;
        }
    }
}
