/*
 * The server-side human only holds its HumanDef, taken from the params with an as-cast, and does
 * nothing at init.
 */
namespace TelriFen.Server
{
    public class Human : GameComponent
    {
        public Human(HumanParams p)
            : base(p )
        {
            Def     = p.Def as HumanDef;
        }

        public HumanDef Def
        {
            get;
            private set;
        }

        public override void OnInitEnd(GameComponentParams p)
        {
        }
    }
}
