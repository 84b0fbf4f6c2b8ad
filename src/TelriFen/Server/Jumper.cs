/*
 * Server-side jumper: once the entity is placed, it sends Jump messages at a fixed rate, and
 * JumperX turns each one into upward force.
 */
using Core;

namespace TelriFen.Server
{
    public class Jumper : GameComponent
    {
        public Jumper(JumperParams p) 
            : base(p)
        {
            Def     = p.Def as JumperDef;
        }

        public JumperDef Def
        {
            get;
            private set;
        }
        
        public override void OnInitEnd(GameComponentParams p)
        {
        }

		/// <summary>
		/// No timer starts when JumpHeight is 0 or less. The first jump comes JumpRate after
		/// placement, and UpdateJump returns JumpRate to keep it repeating at that interval.
		/// </summary>
		public override void OnEntityPlaced(GameComponentParams p)
		{
			if( Def.JumpHeight > 0 )
			{
                BaseObj.Timeline.AddEvent(UpdateJump, Def.JumpRate);
			}
		}
		
		public float UpdateJump()
        {
            Send(Msgs.Jump);
            return Def.JumpRate;
        }
	}
}
