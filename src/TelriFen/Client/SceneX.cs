/*
 * Describes the one client scene that may be active at a time: its size, converted from the tile
 * count in SceneParams, and a rectangle from the origin covering that size. Activate claims the
 * static Instance and tells ClientMain a new scene began, while Deactivate and destruction release
 * it.
 */
using System;

using Core;
using Core.Client;
using UnityEngine;

namespace TelriFen.Client
{
    public class SceneX : BaseObjX
    {
        public static SceneX Instance;    // only one scene can be active at one time

        public Pos Size;
        public Spot SizeTiles;
        public WorldX World;

        public Core.Rect Rect;

		public SceneX(SceneParams sceneParams)
		{
			World   = WorldX.Instance;
			Core.Client.ClientObj.Assert(World);

			SizeTiles = sceneParams.SizeTiles;
			Size      = SizeTiles.ToPos();
            
			Rect.Set(0, 0, Size.x, Size.y);
		}

		protected override void OnDestroy()
		{
			Deactivate();
		}

		public bool IsActive { get { return Instance == this; } }

		public float Width { get { return Size.x; } }

		public float Height { get { return Size.y; } }

		public void Activate()
		{
			if (Instance != null)
			{
				throw new Exception("only one scene can be active at one time");
			}
			Instance = this;

			ClientObj.ClientMain.OnNewScene();
		}

		public void Deactivate()
		{
			if (Instance == this)
			{
				Instance = null;
			}
		}

		public bool Contains(Pos pos)
		{
			// Bounds are half open, so with Size 10 by 8, x=10 or y=8 lies outside.
			return pos.x >= 0 && pos.x < Width && pos.y >= 0 && pos.y < Height;
		}


	}
}
