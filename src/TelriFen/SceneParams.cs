/*
 * Serializable scene setup that carries the scene's size in tiles.
 */
using System;
using Core;

namespace TelriFen
{
	[Serializable]
	[NetSerialize]
	public class SceneParams
	{
		public Spot SizeTiles;
	}
}
