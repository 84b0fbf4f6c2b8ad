/*
 * Server-side selection component that takes its definition from the params it is built with and
 * does nothing when initialization ends.
 */
using Core;
using UnityEngine;

namespace TelriFen.Server
{
	public class CharacterSelection : GameComponent
	{
		public CharacterSelectionDef Def { get; private set; }
		//======================================================================
		public CharacterSelection(CharacterSelectionParams p)
		:base(p)
		{
			Def = p.Def as CharacterSelectionDef;
		}
		public override void OnInitEnd(GameComponentParams p)
		{
		}

	}
}
