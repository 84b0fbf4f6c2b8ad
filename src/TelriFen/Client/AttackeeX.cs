/*
 * Client-side attackee component that copies its definition from the given script when constructed
 * and adds nothing at init end.
 */
using Core;
using UnityEngine;

namespace TelriFen.Client
{
	public class AttackeeX : GameComponentX
	{
		public AttackeeDef Def { get; private set; }
		//======================================================================
		public AttackeeX(AttackeeScript script)
		{
			Def = script.AttackeeDef;
		}
		public override void OnInitEnd()
		{
			base.OnInitEnd();
		}
	}
}
