/*
 * Server counterpart of the client scene, with its size taken from the tile count, a rectangle at
 * the origin, and one active scene per thread.
 */
using Core;

namespace TelriFen.Server
{
	public class Scene : BaseObj
	{
		/// <summary>
		/// Per-thread, so each server thread can hold its own active scene; Activate throws only
		/// when this thread already has one.
		/// </summary>
		[System.ThreadStatic]
		public static Scene Instance;

		public Pos Size;
		public Spot SizeRegions;
		public World World;
		public Rect Rect;

		public Scene(SceneParams sceneParams)
		{
			World = TelriFen.Server.World.Instance;

			// The scene cannot be built without a server World.
			if (World == null)
			{
				throw new System.Exception("init error");
			}
			
			Core.Server.ServerObj.Assert(World);
			SizeRegions = sceneParams.SizeTiles;
			Size = SizeRegions.ToPos();

			Rect.Set(0, 0, Size.x, Size.y);
		}

		protected override void OnDestroy()
		{
			Deactivate();
		}

		public bool IsActive { get { return Instance == this; }	}

		public float Width { get { return Size.x; } }

		public float Height { get { return Size.y; } }

		public void Activate()
		{
			if (Instance != null)
			{
				throw new System.Exception("only one scene can be active at one time, per thread");
			}
			Instance = this;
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
			return pos.x >= 0 && pos.x < Width && pos.y >= 0 && pos.y < Height;
		}

	}	
	
}
