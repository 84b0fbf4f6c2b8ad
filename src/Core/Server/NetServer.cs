using Core.Net;
using System;
using System.Collections.Generic;

namespace Core.Server
{
	/// <summary>
	/// Base for the server. Init must run before ReceiveMsgs or CreatePlayerForInProcessServer, and
	/// Everyone must be set before Send or SendDevMsg.
	/// </summary>
	public abstract class NetServer : ServerObj
    {
        public MsgProcessor MsgProcessor { get; private set; }

        /// <summary>
        /// A buffer for the next message destined for everyone. 
        /// </summary>
        public Outbox Everyone;

        /// <summary>
        /// The list of all members and observers.
        /// </summary>
        public List<ServerPlayer> ServerPlayers;

        /// <summary>
        /// Outbound message collector.
        /// </summary>
        public NetSerializer NetSerializer = new NetSerializer();

        public ServerPlayer Host;

        /// <summary>
        /// Server-thread exclusive singleton.
        /// </summary>
        [ThreadStatic] public static NetServer Instance;

        public NetServer()
        {
            // Only one server is allowed per thread, because Instance is [ThreadStatic].
            if (Instance != null)
                throw new Exception("init error");
            Instance = this;
        }

        /// <summary>
        /// Becomes useful dependency injection design mechanism when you need to pass information
        /// to a subclass's constructor, i.e. if that subclass is not wrapped in an ServerObj.
        /// </summary>
        public void OnServerThreadStart()
        {
            // ServerObj.Dev exists only on the thread that ran InitStatic, so this must be called
            // on the server thread after it.
            ServerObj.Dev.Server = this;
            ServerObj.Dev.Log.OnLog += OnLog;
        }

        protected void Init(MsgProcessor msgProcessor)
        {
            this.ServerPlayers = new List<ServerPlayer>();
            this.MsgProcessor = msgProcessor;
            this.MsgProcessor.RegisterCoreMsgHandler(CoreMsgs.Logon, ServerPlayer.ReadLogonMsg);
        }

        /// <summary>
        /// The communication step.
        /// </summary>
        public void ReceiveMsgs()
        {
            // The server is super simple and has no current need to know about observers.
            foreach (var serverPlayer in this.ServerPlayers)
            {
                serverPlayer.ReceiveMsgs(this.MsgProcessor);
            }
        }

        /// <summary>
        /// Message layout: msg id, receiver id, then each argument written with its runtime type.
        /// The reader must know the types in the same order.
        /// </summary>
        public void Send(uint idMsgReceiver, int msg, params object[] args)
        {
            this.Everyone.Write(msg);
            this.Everyone.Write(idMsgReceiver);
            for (int i = 0; i < args.Length; i++)
            {
                this.Everyone.WriteNetSerializableObject(args[i]);
            }
        }

        /// <summary>
        /// Sends a special message to the client containing developer-only information for diagnostic purposes or self-entertainment.
        /// </summary>
        public void SendDevMsg(DevMsgs msg, params object[] args)
        {
            this.Everyone.Write(CoreMsgs.Dev);
            this.Everyone.Write((int)msg);
            for (int i = 0; i < args.Length; i++)
            {
                this.Everyone.WriteNetSerializableObject(args[i]);
            }
        }

        public ServerPlayer CreatePlayerForInProcessServer()
        {
            ServerPlayer player = ServerPlayer.CreatePlayerForInProcessServer(this);
            this.ServerPlayers.Add(player);

            // Everyone needs a host!
            this.Host = player;

            return player;
        }

        /// <summary>
        /// Forwards a log entry to everyone as a developer message.
        /// </summary>
        void OnLog(Log.Severity severity, string message, object context)
        {
            //#20130902: optimization: don't consume CPU if there's no dev messages being shown to client.
            if (this.Everyone != null)
            {
                this.Everyone.Write(CoreMsgs.Dev);
                this.Everyone.Write((int)DevMsgs.Trace);
                this.Everyone.Write((int)severity);
                // A null context is sent as 0.
                uint idContext = 0; // I know semantically foolish, but simple.
                if (context != null)
                {
                    idContext = this.GetTraceContext(context);
                }
                this.Everyone.Write(idContext);
                this.Everyone.Write(message);
            }
        }

        protected abstract uint GetTraceContext(object o);
    }
}
