/*
 * Network-serialized parameters whose CreateComponent builds the server-side GameResult component
 * from themselves.
 */
using Core.Server.Net;
using Core;
using TelriFen;

namespace TelriFen
{
	[NetSerialize]
	public class GameResultParams : GameComponentParams
	{
		///<summary>
		///Deserialization constructor
		///</summary>
		public GameResultParams() {}
		
		public override Server.GameComponent CreateComponent()		
		{ 
			return new Server.GameResult( this ); 
		}
	}
}
