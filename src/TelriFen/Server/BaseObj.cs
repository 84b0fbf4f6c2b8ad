/*
 * Server base object whose world, stage, timeline, random source and server are per-thread
 * statics, so each thread running a world sees its own set. InitStaticEarly sets the server and
 * registers net-object serialization. OnWorldActivate fills or clears the world references for the
 * calling thread. Destroy moves an object through the lifetime states only once.
 */
using System;
using System.Xml.Serialization;

using Core;
using Core.Server;

namespace TelriFen.Server
{
    public abstract class BaseObj : ServerObj
    {
        public const float Done = -1;
        /// <summary>
        /// ThreadStatic fields are null on every thread until assigned on that thread, so Now and
        /// World work only after OnWorldActivate has run there.
        /// </summary>
        [ThreadStatic]
        public static World World;
        [ThreadStatic]
        public static GameStage GameStage;
        [ThreadStatic]
        public static Timeline Timeline;
        [ThreadStatic]
        public static System.Random Random;
        [ThreadStatic]
        public static GameServer GameServer;

        /// <summary>
        /// Reads this thread's Timeline, which is null before activation and after its world
        /// deactivates.
        /// </summary>
        public float Now
        {
            get
            {
                return Timeline.Now;
            }
        }
        public LifetimeStates LifetimeState { get; set; }
        public bool IsDestroyed
        {
            get { return LifetimeState >= LifetimeStates.BeingDestroyed; }
        }
        public virtual void Destroy()
        {
            // Returns on repeat or re-entrant calls, so OnDestroy runs at most once.
            if (LifetimeState >= LifetimeStates.BeingDestroyed)
                return;
            LifetimeState = LifetimeStates.BeingDestroyed;
            OnDestroy();
            LifetimeState = LifetimeStates.DestroyComplete;
        }
        protected virtual void OnDestroy()
        {
        }


        //由于ThreadStatic的关系,必须在每个线程都调用一次
        public static void InitStaticEarly(ServerMain serverMain, NetServer gameserver)
        {
            GameServer = gameserver as GameServer;
			GameReflection.InitStatic<NetObj>( GameServer.MsgProcessor,
											   GameServer.NetSerializer,
											   TelriFen.Server.GameServer.ReadNetObj, 
											   TelriFen.Server.GameServer.WriteNetObj );
        }
        //当world通知这obj已经归属到某个world中时,调用这个	
        protected static void OnWorldActivate(World world, bool isActive)
        {
            if (isActive)
            {
                World = world;
                Timeline = world.Timeline;
                GameStage = world.GameStage;
                // Seeded from the server clock cast to int, so activations within the same whole
                // value share a sequence: Now 12.2 and 12.7 both seed 12.
                Random = new System.Random((int)ServerMain.Now);
			}
            else
            {
                // Only the world currently held on this thread can clear the statics; deactivation
                // of any other world is ignored.
                if (world != World)
                    return;
                World = null;
                Timeline = null;
                GameStage = null;
            }
        }

    }
}
