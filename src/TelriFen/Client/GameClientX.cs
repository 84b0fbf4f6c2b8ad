/*
 * Sets up the client's single network endpoint. The constructor claims the static Instance and
 * registers NetObjX, so object references travel as compressed network ids. It then hands the base
 * client a GameMsgProcessor that resolves ids through NetObjX.LookupNetObj. OnCreateWorld and
 * OnCreateEntity announce new worlds and entities to the server, and entities get their ids first.
 */
using System;
using System.IO;
using Core;
using Core.Net;

namespace TelriFen.Client
{
    public class GameClientX : Core.Client.NetClient
    {
        public static GameClientX Instance;
        public GameMsgProcessor MsgProcessor;

        public GameClientX()
        {
            // Instance is a plain static, so constructing a second client anywhere throws.
            if (Instance != null) throw new Exception("init error");
            Instance = this;

            NetSerializer.RegisterType(typeof(NetObjX), ReadNetObj, WriteNetObj);        

            PlayerName = "Local Player";
            MsgProcessor = new GameMsgProcessor(NetObjX.LookupNetObj);
            Init(MsgProcessor);
        }

        public void OnCreateWorld(WorldX world, WorldParams worldParams)
        {
            worldParams.IdNetwork = world.IdNetwork;
            Outbox.Write(CoreMsgs.CreateWorld);
            Outbox.WriteNetSerializableObject(worldParams);
        }

        public void OnCreateEntity(EntityX entityX, EntityParams entityParams)
        {
            entityParams.IdNetwork = entityX.AssignNetworkId();         
            // The entity's components and the params' components are matched by index, so the
            // params need at least as many component entries; each entry takes the id its
            // component was just given.
            for (int count = entityX.Components.Count, i = 0; i < count; i++)
                entityParams.Components[i].IdNetwork = entityX.Components[i].AssignNetworkId();

            BaseObjX.World.Send(Msgs.CreateEntity, entityParams);
        }

        public static object ReadNetObj(BinaryReader reader)
        {
            uint id = reader.ReadUIntCompressed();
            return NetObjX.LookupNetObj(id);
        }

        public static void WriteNetObj(object obj, BinaryWriter writer)
        {
            if (obj != null)
                writer.WriteUIntCompressed((obj as NetObjX).IdNetwork);
            else
                writer.WriteUIntCompressed(0);
        }

        protected override object GetTraceContext(uint id)
        {
            NetObjX netObj = NetObjX.LookupNetObj(id);
            if (netObj != null)
                return netObj.TraceContext;
            return null;
        }

    }
}
