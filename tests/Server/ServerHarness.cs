using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Core;
using Core.Net;
using Core.Server;
using TelriFen;
using TelriFen.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game server the way Core.Client.InProcessServer does, on a thread of its own
    /// (the server's statics are per thread), and stands in for the client's end of the two
    /// OutboxLockers: it writes messages as NetClient.Send does and reads the server's replies.
    /// </summary>
    public class ServerHarness
    {
        public readonly GameServer Server;
        readonly ServerPlayer player;
        readonly OutboxLocker lockerClient;
        readonly OutboxLocker lockerServer;
        readonly Inbox inboxClient;
        readonly GameMsgProcessor processorClient;
        uint idTarget;

        /// <summary>Every game message read back, as (msg, receiver id, arguments).</summary>
        public readonly List<(Msgs Msg, uint Id, object[] Args)> Received = new List<(Msgs, uint, object[])>();
        /// <summary>Every CoreMsgs.Dev log entry read back, as (severity, message).</summary>
        public readonly List<(Log.Severity Severity, string Message)> DevLines = new List<(Log.Severity, string)>();

        public static void Run(Action<ServerHarness> test)
        {
            Exception failure = null;
            var thread = new Thread(() =>
            {
                try { test(new ServerHarness()); }
                catch (Exception e) { failure = e; }
            });
            thread.Start();
            thread.Join();
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        ServerHarness()
        {
            ServerMain.Instance = null;
            var serverMain = new ServerMain();
            Server = new GameServer();
            serverMain.OnServerThreadStartEvent += BaseObj.InitStaticEarly;

            var serializerClient = new NetSerializer();
            GameReflection.InitStatic<NetObj>(new GameMsgProcessor(id => null), serializerClient, GameServer.ReadNetObj, GameServer.WriteNetObj);
            lockerClient = new OutboxLocker(serializerClient);
            lockerServer = new OutboxLocker(Server.NetSerializer);
            player = Server.CreatePlayerForInProcessServer();
            lockerClient.Outbox.Write(CoreMsgs.Logon);
            lockerClient.Outbox.Write("Local Player");
            Server.Everyone = lockerServer.Outbox;
            serverMain.OnServerThreadStart(Server);

            inboxClient = new Inbox(this, serializerClient);
            processorClient = new GameMsgProcessor(id => { idTarget = id; return this; });
            foreach (Msgs msg in Enum.GetValues(typeof(Msgs)))
            {
                var method = typeof(ServerHarness).GetMethod("On" + msg);
                if (method != null)
                    processorClient.RegisterMsgHandler(msg, method);
            }
            processorClient.RegisterCoreMsgHandler(CoreMsgs.Dev, ReadDevMsg);
        }

        /// <summary>
        /// Writes a message the way NetClient.Send does; a network object argument is passed as
        /// its id, which is how the client's serializer writes it.
        /// </summary>
        public void Send(uint idReceiver, Msgs msg, params object[] args)
        {
            var outbox = lockerClient.Outbox;
            outbox.Write((int)msg);
            outbox.Write(idReceiver);
            foreach (var arg in args)
                outbox.WriteNetSerializableObject(arg);
        }

        public void CreateWorld(uint idWorld)
        {
            lockerClient.Outbox.Write(CoreMsgs.CreateWorld);
            lockerClient.Outbox.WriteNetSerializableObject(new WorldParams { IdNetwork = idWorld });
        }

        /// <summary>
        /// One server update of the given seconds, as in InProcessServer, then the client reads.
        /// </summary>
        public void Step(float seconds)
        {
            lockerClient.MoveOutboxToLocker_SenderThread();
            player.Inbox.GetMsgs_ReceiverThread(lockerClient);
            Server.ReceiveMsgs();
            ServerMain.Instance.Update(seconds);
            lockerServer.MoveOutboxToLocker_SenderThread();
            inboxClient.GetMsgs_ReceiverThread(lockerServer);
            inboxClient.ProcessMsgs(processorClient);
        }

        /// <summary>Creates the world and scene that every client start creates.</summary>
        public void StartWorld()
        {
            CreateWorld(1);
            var scene = new SceneParams();
            scene.SizeTiles.Set(1000, 50);
            Send(1, Msgs.CreateScene, scene);
            Step(0);
        }

        /// <summary>
        /// Sends Msgs.CreateEntity with ids given in order from idEntity, the components after the
        /// entity, as the client's EntityFactoryX does.
        /// </summary>
        public void CreateEntity(uint idEntity, float x, params GameComponentParams[] components)
        {
            var def = new EntityDef { Name = "Entity" + idEntity, Components = new List<GameComponentDef>() };
            uint id = idEntity;
            foreach (var component in components)
            {
                component.IdNetwork = ++id;
                def.Components.Add(component.Def);
            }
            var p = new EntityParams { Def = def, IdNetwork = idEntity, Pos = new Pos(x, 0), Components = components.ToList() };
            Send(1, Msgs.CreateEntity, p);
            Step(0);
        }

        public IEnumerable<(Msgs Msg, uint Id, object[] Args)> ReceivedOf(Msgs msg)
        {
            return Received.Where(r => r.Msg == msg);
        }

        void Record(Msgs msg, params object[] args)
        {
            Received.Add((msg, idTarget, args));
        }

        public void OnJump() { Record(Msgs.Jump); }
        public void OnMoveInDirection(TileDir dir) { Record(Msgs.MoveInDirection, dir); }
        public void OnDestroyNetObj() { Record(Msgs.DestroyNetObj); }

        void ReadDevMsg(Inbox inbox)
        {
            Assert.Equal(DevMsgs.Trace, (DevMsgs)inbox.ReadIntCompressed());
            var severity = (Log.Severity)inbox.ReadIntCompressed();
            inbox.ReadUIntCompressed();
            DevLines.Add((severity, inbox.ReadString()));
        }
    }
}
