/*
 * PaneManagerParams creates the server PaneManager, which stores its def through an as-cast, so a
 * def of another type leaves it null, and does nothing at init end.
 */
using UnityEngine;
using MiniJSON;

namespace TelriFen
{
	[NetSerialize]

	public class PaneManagerParams : GameComponentParams
	{

		public PaneManagerParams()
		{

		}

		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.PaneManager(this);
		}
		
	}


}

namespace TelriFen.Server
{

	public class PaneManager : GameComponent
	{

		public PaneManager(PaneManagerParams p) : base(p)
		{

			Def = p.Def as PaneManagerDef;

		}

		public PaneManagerDef Def { get; private set; }		



		override public void OnInitEnd(GameComponentParams p)
		{
			// Any game objects set at this stage



		}
		

	}

}
