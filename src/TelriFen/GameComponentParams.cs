using System;
using TelriFen.Server;

namespace TelriFen
{
	// Base for all networked objects that have a data/def and parameters
	[NetSerialize]
	public abstract class GameComponentParams
	{
		public GameComponentDef Def;
		public uint IdNetwork;
		/// <summary>
		/// These links are not serialized. The server EntityFactory sets them after the params
		/// arrive.
		/// </summary>
		[NonSerialized] public EntityParams ParentParams;
		[NonSerialized]
		public TelriFen.Server.Entity Parent;

		#region Custom API
		public abstract TelriFen.Server.GameComponent CreateComponent();
		#endregion
	}
}
