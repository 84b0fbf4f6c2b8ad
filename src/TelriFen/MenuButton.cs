/*
 * MenuButtonDef is the network-serialized definition shared with clients, and MenuButtonParams
 * builds the server-side MenuButton through CreateComponent. That component casts its Def from the
 * params, which gives null for another type, and does nothing on init.
 */
using TelriFen;
using TelriFen.Server;
using System;
using net;

namespace TelriFen
{
	// server -> client shared-def
	[System.Serializable]
	[NetSerialize]
	public class MenuButtonDef : GameComponentDef
	{
		
		public MenuButtonDef()
		{
		}
	}
	
	// server <- client param
	[NetSerialize]
	public class MenuButtonParams : GameComponentParams
	{
		public MenuButtonParams()
		{
		}
		
		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.MenuButton(this);
		}
	}	
}

namespace TelriFen.Server
{
	public class MenuButton : GameComponent
	{
		public MenuButton(MenuButtonParams p) : base(p)
		{
			Def = p.Def as MenuButtonDef;
		}
		
		public MenuButtonDef Def { get; private set; }
		
		public override void OnInitEnd(GameComponentParams p)
		{
		}
	}

}
