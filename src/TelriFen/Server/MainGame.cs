/*
 * Server game component built from MainGameParams; it exposes the params' def as a MainGameDef,
 * which is null when the def is some other type.
 */
namespace TelriFen.Server
{
    public class MainGame : GameComponent
    {
        public MainGameDef Def { get; private set; }

        public MainGame(MainGameParams p) : base(p)
        {
            Def = p.Def as MainGameDef;
        }

        public override void OnInitEnd(GameComponentParams p)
        {

        }

        public override void OnEntityPlaced(GameComponentParams p) // after entity placed
        {
            
        }
    }
}
