/*
 * ReviveParams creates the server Revive component, which keeps its def cast to ReviveDef, null
 * for any other def type, and leaves init end empty.
 */
using UnityEngine;
using MiniJSON;

namespace TelriFen
{
	[NetSerialize]

	public class ReviveParams : GameComponentParams
	{

		public ReviveParams()
		{

		}

		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.Revive(this);
		}
		
	}


}

namespace TelriFen.Server
{

	public class Revive : GameComponent
	{

		public Revive(ReviveParams p) : base(p)
		{

			Def = p.Def as ReviveDef;

		}

		public ReviveDef Def { get; private set; }		



		override public void OnInitEnd(GameComponentParams p)
		{
			// Any game objects set at this stage



		}
		

	}

}
