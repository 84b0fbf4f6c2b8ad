/*
 * Converts Unity vectors to Pos and back; a Vector3 loses its z going in, and gets z 0 coming out.
 */
using UnityEngine;

namespace Core.Client
{
    public static class ClientExtensions
    {
        public static Pos ToPos(this Vector3 v)
        {
            return new Pos(v.x, v.y);
        }

        public static Pos ToPos(this Vector2 v)
        {
            return new Pos(v.x, v.y);
        }

        public static Vector3 ToVector3(this Pos pos)
        {
            return new Vector3(pos.x, pos.y, 0);
        }
    }
}
