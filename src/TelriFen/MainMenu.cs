/*
 * MainMenuDef is the network-serialized definition shared with clients, and MainMenuParams builds
 * the server-side MainMenu through CreateComponent. That component casts its Def from the params,
 * which gives null for another type, and does nothing on init.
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
	public class MainMenuDef : GameComponentDef
	{
		
		public MainMenuDef()
		{
		}
	}
	
	// server <- client param
	[NetSerialize]
	public class MainMenuParams : GameComponentParams
	{
		public MainMenuParams()
		{
			
		}
		
		public override TelriFen.Server.GameComponent CreateComponent()
		{
			return new TelriFen.Server.MainMenu(this);
		}
	}	
}

namespace TelriFen.Server
{
	public class MainMenu : GameComponent
	{
		public MainMenu(MainMenuParams p) : base(p)
		{
			Def = p.Def as MainMenuDef;
		}
		
		public MainMenuDef Def { get; private set; }
		
		public override void OnInitEnd(GameComponentParams p)
		{
			
		}
	}

}
