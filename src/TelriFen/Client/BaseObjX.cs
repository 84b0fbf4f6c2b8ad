/*
 * Base for client objects: each object has its own lifetime state, and all of them share static
 * world, timeline, stage and client references. InitWorld drives start-up. InitStaticEarly sets up
 * the client, ClientMain and net-object serialization. A world is then built and activated. A 1000
 * by 50 tile scene is created from it. InitStaticLater checks the world before the scene is
 * activated. OnWorldActivate swaps the shared world references as worlds switch on and off.
 */
using System;
using UnityEngine;
using Core;
using Core.Client;

namespace TelriFen.Client
{
	/// <summary>
	///X版的BaseObj不从GameComponent派生
	/// </summary>
	public abstract class BaseObjX : ClientObj
	{
		public const float Done = -1;
		public LifetimeStates LifetimeState { get; set; }
		public static WorldX World;
		public static GameStageX GameStage;
		public static TimelineX Timeline;
        public static System.Random Random;
        public static GameClientX GameClient;

        /// <summary>
        /// Set only at the end of a first InitWorld; until then both InitStatic methods do their
        /// work on every call.
        /// </summary>
        static bool initStatic = false;


		//不用这个
		protected BaseObjX()
		{
        }


		/// <summary>
		/// Reads the shared static Timeline, so it works only while a world is active; deactivating
		/// that world sets Timeline to null.
		/// </summary>
		public float Now
		{
			get { return Timeline.Now; }
		}
        public bool IsDestroyed
        {
            // True both during OnDestroy and after it.
            get { return LifetimeState >= LifetimeStates.BeingDestroyed; }
        }
        public virtual void Destroy()
        {
            // A repeat call, including one made from inside OnDestroy, returns here, so OnDestroy
            // runs at most once per object.
            if (LifetimeState >= LifetimeStates.BeingDestroyed)
                return;
            LifetimeState = LifetimeStates.BeingDestroyed;
            OnDestroy();
            LifetimeState = LifetimeStates.DestroyComplete;
        }
        protected virtual void OnDestroy()
        {
        }


		//中文启动的时候最先调用这个
		public static void InitStaticEarly()
		{
            if (initStatic)
                return;

            if(ClientMain != null || Dev == null)
                throw new Exception("init error");

			Dev = DevX.Instance;
			GameClient = new GameClientX();
			ClientMain = new ClientMain(Dev, GameClient);

			GameReflection.InitStatic<NetObjX>( GameClient.MsgProcessor, GameClient.NetSerializer, GameClientX.ReadNetObj, GameClientX.WriteNetObj );

		}
		//初始化结束后再调用这个
		public static void InitStaticLater()
		{
            if (initStatic)
                return;

			Dev.Assert( WorldX.Instance != null );
        }
        
        //在client切换到一个新的world时,必须调用这个
		protected static void OnWorldActivate(WorldX world, bool isActive)
		{
            if (isActive)
            {
                World = world;
                Timeline = world.Timeline;
                GameStage = world.GameStage;
			}
            else
            {
                // Deactivating a world that is not the current one leaves the statics alone, so an
                // old world switching off after a new one switched on cannot clear the new
                // references.
                if (world != World)
                    return;
                World = null;
                Timeline = null;
                GameStage = null;
            }
        }


		public static void InitWorld()
		{
            if( WorldX.Instance != null )
            {
                // A reloaded level keeps the world, but its debug HUD is a new object.
                ClientMain.OnNewScene();
                return;
            }
			
			//初始化world
			InitStaticEarly();
			WorldParams worldP = new WorldParams();
			WorldX world = new WorldX( worldP );
			world.Activate();

			//初始化scene
			SceneParams sceneP = new SceneParams();
			// The size is set on the params before CreateScene reads them.
			sceneP.SizeTiles.Set( 1000, 50 );
			SceneX scene = world.CreateScene( sceneP );

			// InitStaticLater asserts that WorldX.Instance is set, so it runs only after the world
			// has been built and activated.
			InitStaticLater();
			scene.Activate();

            Dev.Assert( scene == SceneX.Instance );

            // Once this is true, InitStaticEarly and InitStaticLater return at once.
            initStatic = true;
		}
		
	}
}
