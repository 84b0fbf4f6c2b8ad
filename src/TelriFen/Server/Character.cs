/*
 * Server-side character component that takes its definition from the params and does nothing when
 * initialization ends.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class Character : GameComponent
	{
		public CharacterDef Def { get; private set; }
		//======================================================================
		public Character(CharacterParams p)
		:base(p)
		{
			Def = p.Def as CharacterDef;
		}
		public override void OnInitEnd(GameComponentParams p)
		{
		}

	}
}
