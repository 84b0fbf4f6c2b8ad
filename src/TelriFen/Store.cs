/*
 * StoreParams creates the server Store component, which holds its def cast to StoreDef, null when
 * the def has another type, and does nothing at init end.
 */
using UnityEngine;
using MiniJSON;

namespace TelriFen
{
	[NetSerialize]

	public class StoreParams : GameComponentParams
	{

		public StoreParams()
		{

		}

		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.Store(this);
		}
		
	}


}

namespace TelriFen.Server
{

	public class Store : GameComponent
	{

		public Store(StoreParams p) : base(p)
		{

			Def = p.Def as StoreDef;

		}

		public StoreDef Def { get; private set; }		



		override public void OnInitEnd(GameComponentParams p)
		{
			// Any game objects set at this stage



		}
		

	}

}
