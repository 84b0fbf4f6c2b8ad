/*
 * Network-serializable params whose CreateComponent builds the server's MainGame from them.
 */
using TelriFen.Server;

namespace TelriFen
{
    [NetSerialize]
    public class MainGameParams : GameComponentParams
    {
        public override GameComponent CreateComponent()
        {
            return new MainGame(this);
        }
    }
}
