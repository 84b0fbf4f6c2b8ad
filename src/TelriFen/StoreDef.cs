/*
 * Fieldless store definition; StoreX.OnEnable treats a null one as unset.
 */
#pragma warning disable
using System;

using UnityEngine;
using TelriFen;
using TelriFen.Server;


namespace TelriFen
{
	[Serializable]
	[NetSerialize]

	public class StoreDef : GameComponentDef
	{

		public StoreDef()
		{

		}

	};
}
