/*
 * Server-side game-result component that casts its parameters' definition to GameResultDef; a
 * definition of another type leaves Def null.
 */
using UnityEngine;
using Core.Server.Net;
using TelriFen;

namespace TelriFen.Server
{
	public class GameResult : GameComponent
	{
		public GameResult( GameResultParams p )
			: base( p )
		{
			Def = p.Def as GameResultDef;
		}
		
		public GameResultDef	Def { get; private set; }
		
		#region OnInitEnd
		public override void OnInitEnd( GameComponentParams p )
		{
		}
		#endregion
	}
}
