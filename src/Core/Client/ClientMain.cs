using System;
using System.Diagnostics;

namespace Core.Client
{
    /// <summary>
    /// The client's main loop. It owns the input system and the clock, and starts the game
    /// server in-process.
    /// </summary>
    public class ClientMain
    {
        static readonly float ticksPerSecond = Stopwatch.Frequency;

        public static ClientMain Instance;

        public NetClient GameClient { get; private set; }
        public InputSystem InputSystem { get; private set; }
        public Action<float> OnUpdate;

        readonly DevX dev;
        readonly InProcessServer inProcessServer;
        readonly Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// The server pieces are made in this order because InProcessServer wires the client's
        /// Outbox, which the world writes to as soon as it is created.
        /// </summary>
        public ClientMain(DevX dev, NetClient gameClient)
        {
            if (Instance != null)
                throw new Exception("init error");
            Instance = this;
            this.dev = dev;
            GameClient = gameClient;
            InputSystem = new InputSystem();
            stopwatch.Start();

            var serverMain = new Server.ServerMain();
            var gameServer = new TelriFen.Server.GameServer();
            inProcessServer = new InProcessServer(gameServer, serverMain);
        }

        /// <summary>
        /// Seconds since construction.
        /// </summary>
        public float Now
        {
            get { return stopwatch.ElapsedTicks / ticksPerSecond; }
        }

        public void Update(float secondsElapsed)
        {
            InputSystem.Update();
            inProcessServer.Update_ClientThread();
            if (OnUpdate != null)
                OnUpdate(secondsElapsed);
            GameClient.SendMsgs();
            dev.Update();
        }

        public void OnNewScene()
        {
            dev.OnNewScene();
        }
    }
}
