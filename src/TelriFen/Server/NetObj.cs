/*
 * Server base class for networked objects. Unlike the client side, ids come in from outside,
 * through the constructor or AssignNetworkId, and are registered in the world's NetObjs table.
 * Send routes messages by id, and Destroy tells the peer before tearing the object down. The
 * MsgReceiver handler destroys the object when the peer asks, without sending anything back.
 */
using System.Collections.Generic;
using Core;
using Core.Server;

namespace TelriFen.Server
{
    public abstract class NetObj : BaseObj
    {
        public NetObj() : base() { }
        public NetObj(uint idNetwork) { AssignNetworkId(idNetwork); }
        public uint IdNetwork { get; protected set; }

        public override void Destroy()
        {
            Send(Msgs.DestroyNetObj);
            base.Destroy();
        }

        [MsgReceiver(Msgs.DestroyNetObj)]
        public void DestroyWithoutNetworkMsg()
        {
            base.Destroy();
        }

        protected override void OnDestroy()
        {
            World.NetObjs.Remove(IdNetwork);
            IdNetwork = 0;
        }

        public static NetObj LookupNetObj(uint idNetwork)
        {
            return World.NetObjs.Find(idNetwork);
        }

        public void AssignNetworkId(uint idNetwork)
        {
            IdNetwork = idNetwork;
            World.NetObjs.Add(IdNetwork, this);
        }

        /// <summary>
        /// Typed lookup: it yields null both when no object has the id and when the object found is
        /// not a T.
        /// </summary>
        public static T LookupNetObj<T>(uint idNetwork) where T : class
        {
            return World.NetObjs.Find(idNetwork) as T;
        }

        protected virtual string ParentName { get { return ToString(); } }

        public void Send(Msgs msgs, params object[] args)
        {
            if (IdNetwork != 0)
                GameServer.Send(IdNetwork, (int)msgs, args);
            else if (IsDestroyed)
                Error("Destroyed {1} attempting to send Msgs.{2}. Parent = {0} ", ParentName, ToString(), msgs.ToString());
            else
                Error("Cannot send Msgs.{2} for {1} has not yet been announced. Parent = {0} ", ParentName, ToString(), msgs.ToString());
        }
    }
}
