/*
 * Checks whether a position lies inside the single Scene.Instance.
 */
using Core;

namespace TelriFen.Server
{
    public static class GameExtensions
    {
        public static bool IsInScene(this Pos pos)
        {
            return Scene.Instance.Contains(pos);
        }
    }
}
