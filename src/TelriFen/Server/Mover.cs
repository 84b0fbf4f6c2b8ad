/*
 * Server-side mover: it keeps the current direction and tells the client when it changes, and
 * MoverX applies the motion.
 */
using Core;

namespace TelriFen.Server
{
    public class Mover : Rigbody
    {
        public MoverDef     Def;
        TileDir             dirMoving;
        public Worker       Worker = new Worker();

        public bool IsMoving
        {
            get;
            private set;
        }

        public Mover(MoverParams p)
            : base(p)
        {
            Def = p.Def as MoverDef;
        }

        /// <summary>
        /// A call with the current direction sends nothing, so a caller that polls every tick, such
        /// as Patroller, sends one message per change. TileDir.None counts as stopped for IsMoving.
        /// </summary>
        public void MoveInDirection(TileDir dir)
        {
            if (dirMoving != dir)
            {
                dirMoving = dir;
                IsMoving = dir != TileDir.None;
                Send(Msgs.MoveInDirection, dir);
            }
        }

        private float OnUpdateMoveInDirection(Task p)
        {
            return 0.2f;
        }
    }
}
