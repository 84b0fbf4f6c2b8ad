/*
 * Client-side bike component that copies its definition from the given script when constructed and
 * adds nothing at init end.
 */
using Core;
using UnityEngine;

namespace TelriFen.Client
{
	public class BikeX : GameComponentX
	{
		public BikeDef Def { get; private set; }
		//======================================================================
		public BikeX(BikeScript script)
		{
			Def = script.BikeDef;
		}
		public override void OnInitEnd()
		{
			base.OnInitEnd();
		}
	}
}
