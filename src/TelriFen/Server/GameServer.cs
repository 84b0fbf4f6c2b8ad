/*
 * Server counterpart of the client setup. The constructor claims Instance and registers NetObj, so
 * object references serialize as compressed ids. It installs a GameMsgProcessor that resolves ids
 * through NetObj.LookupNetObj, plus a core handler for world creation. CreateWorld builds and
 * activates a World from the params sent with CoreMsgs.CreateWorld.
 */
using System;
using System.IO;
using Core;
using Core.Net;

namespace TelriFen.Server
{
    public class GameServer : Core.Server.NetServer
    {
        /// <summary>
        /// ThreadStatic gives each thread its own Instance, so the one-instance check in the
        /// constructor applies per thread.
        /// </summary>
        [ThreadStatic]
        public static GameServer Instance;
        
        public GameMsgProcessor MsgProcessor;

        public GameServer()
        {
            if (Instance != null) throw new Exception("init error");
            Instance = this;

            NetSerializer.RegisterType(typeof(NetObj), ReadNetObj, WriteNetObj);           

            MsgProcessor = new GameMsgProcessor(NetObj.LookupNetObj);            
            Init(MsgProcessor);

            MsgProcessor.RegisterCoreMsgHandler(CoreMsgs.CreateWorld, CreateWorld);
        }

        public void CreateWorld(Inbox inbox)
        {
            object o = inbox.ReadNetSerializableObject(typeof(WorldParams));
            WorldParams p = o as WorldParams;
            if (p != null)
            {
                World world = new World(p);
                world.Activate();
            }
            else
            {
                Error("CoreMsgs.CreateWorld error: {0}", o);
            }
        }

        public static object ReadNetObj(BinaryReader reader)
        {
            uint id = reader.ReadUIntCompressed();
            return NetObj.LookupNetObj(id);
        }

        public static void WriteNetObj(object obj, BinaryWriter writer)
        {
            if (obj != null)
                writer.WriteUIntCompressed((obj as NetObj).IdNetwork);
            else
                writer.WriteUIntCompressed(0);
        }

        /// <summary>
        /// Maps an object back to its network id for tracing, or to 0 for anything that is not a
        /// NetObj.
        /// </summary>
        protected override uint GetTraceContext(object o)
        {
            NetObj netObj = o as NetObj;
            if (netObj != null)
                return netObj.IdNetwork;
            return 0;
        }
    }  
}
