using Core.Net;
using System;
using System.Diagnostics;

namespace Core.Server
{
	public class ServerMain : ServerObj
    {
        static readonly float ticksPerSecond = Stopwatch.Frequency;

        /// <summary>
        /// Unlike the other singletons this one is not [ThreadStatic], so it is shared by all
        /// threads.
        /// </summary>
        public static ServerMain Instance;

        public Action<ServerMain, NetServer> OnServerThreadStartEvent;
        public Action<float> OnUpdate;

        Stopwatch stopwatch = new Stopwatch();

        public ServerMain()
        {
            if (ServerMain.Instance != null)
                throw new Exception("init error");
            ServerMain.Instance = this;

            stopwatch.Start();
        }

        /// <summary>
        /// Must run on the server thread, because the statics that InitStatic sets are per thread.
        /// The event handlers run before the server hooks up Dev and the log.
        /// </summary>
        public void OnServerThreadStart(NetServer netserver)
        {
            // This prevents null ptr exceptions in Everything.
            // This dependency injection is the only manual-assignment of static ptr that we allow except in unit tests.
            ServerObj.InitStatic(this);

            if (OnServerThreadStartEvent != null)
                OnServerThreadStartEvent(this, netserver);

            // Having now entered this thread, go initialize yourself.
            netserver.OnServerThreadStart();
        }

        public float Now
        {
            get
            {
                // Seconds since construction, as a float, so precision drops the longer the server
                // runs.
                return stopwatch.ElapsedTicks / ticksPerSecond;
            }
        }

        public void Update(float secondsElapsed)
        {
            if (this.OnUpdate != null)
                OnUpdate(secondsElapsed);
        }
    }
}
