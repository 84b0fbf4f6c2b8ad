/*
 * Server-side body component that registers itself as its parent's Body and keeps its RigbodyDef.
 */
using UnityEngine;
using Core.Server.Net;
using Core.Client;

namespace TelriFen.Server
{
	public class Rigbody : GameComponent
	{
		public Rigbody( RigbodyParams p )
			: base( p )
		{
			p.Parent.Body = this;
			Def = p.Def as RigbodyDef;
		}

		public RigbodyDef Def { get; private set; }
	}
}
