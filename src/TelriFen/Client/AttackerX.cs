/*
 * Client-side attacker component that keeps its script and reads Script.AttackerDef on every Def
 * access, so Def always reflects the script's current definition.
 */
using Core;
using UnityEngine;

namespace TelriFen.Client
{
	public class AttackerX : GameComponentX
	{
		public AttackerScript Script;
		//======================================================================
		public AttackerX(AttackerScript script)
		{
			Script = script;
		}
		public AttackerDef Def
		{
			get { return Script.AttackerDef; }
		}

		public override void OnInitEnd()
		{
			base.OnInitEnd();

		}
	}
}
