/*
 * Network-serialized parameters whose CreateComponent builds the server-side Credits component
 * from themselves.
 */
using Core.Server.Net;
using Core;
using TelriFen;

namespace TelriFen
{
	[NetSerialize]
	public class CreditsParams : GameComponentParams
	{
		///<summary>
		///Deserialization constructor
		///</summary>
		public CreditsParams() {}
		
		
		public override Server.GameComponent CreateComponent()		
		{ 
			return new Server.Credits( this ); 
		}
	}
}
