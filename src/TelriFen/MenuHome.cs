/*
 * MenuHomeParams builds the server-side MenuHome, which keeps only its typed definition and does
 * nothing at init end.
 */
using UnityEngine;
using MiniJSON;

namespace TelriFen
{
	[NetSerialize]

	public class MenuHomeParams : GameComponentParams
	{

		public MenuHomeParams()
		{

		}

		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.MenuHome(this);
		}
				
	}


}

namespace TelriFen.Server
{

	public class MenuHome : GameComponent
	{
		public MenuHome(MenuHomeParams p) : base(p)
		{

			// An as-cast, so Def is null when p.Def is not a MenuHomeDef.
			Def = p.Def as MenuHomeDef;

		}

		public MenuHomeDef Def { get; private set; }		



		override public void OnInitEnd(GameComponentParams p)
		{
			// Any game objects set at this stage



		}
		

	}

}
