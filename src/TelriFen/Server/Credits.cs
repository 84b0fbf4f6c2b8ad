/*
 * Server-side credits component that casts its parameters' definition to CreditsDef; a definition
 * of another type leaves Def null.
 */
using UnityEngine;
using Core.Server.Net;
using TelriFen;

namespace TelriFen.Server
{
	public class Credits : GameComponent
	{
		public Credits( CreditsParams p )
			: base( p )
		{
			Def = p.Def as CreditsDef;
		}
		
		public CreditsDef	Def { get; private set; }
		
		#region OnInitEnd
		public override void OnInitEnd( GameComponentParams p )
		{
		}
		#endregion
	}
}
