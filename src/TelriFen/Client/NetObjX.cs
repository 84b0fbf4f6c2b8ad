/*
 * Client base class for objects the server knows by a network id. AssignNetworkId takes a fresh id
 * from the world and registers the object, Send routes messages by that id, and destruction both
 * tells the peer and removes the registry entry.
 */
using System.Collections.Generic;
using Core;
using Core.Client;

namespace TelriFen.Client
{
    public abstract class NetObjX : BaseObjX
    {
        public NetObjX() : base() { }
        public uint IdNetwork { get; protected set; }

        public override void Destroy()
        {
            // The destroy message goes out first, while IdNetwork is still nonzero; once OnDestroy
            // clears the id, Send would only log an error.
            Send(Msgs.DestroyNetObj);
            base.Destroy();
        }

        /// <summary>
        /// Handler for a peer's destroy message; it skips Send, so the destroy is not echoed back.
        /// </summary>
        [MsgReceiver(Msgs.DestroyNetObj)]
        public void DestroyWithoutNetworkMsg()
        {
            base.Destroy();
        }

        protected override void OnDestroy()
        {
            if (IdNetwork != 0)
            {
                World.NetObjs.Remove(IdNetwork);
                IdNetwork = 0;
            }
        }

        public uint AssignNetworkId()
        {
            ClientObj.Assert(IdNetwork == 0);
            IdNetwork = World.ConsumeNetworkId();
            World.NetObjs.Add(IdNetwork, this);
            return IdNetwork;
        }

        protected virtual string ParentName { get { return ToString(); } }

        public void Send(Msgs msgs, params object[] args)
        {
            if (IdNetwork != 0)
                GameClient.Send(IdNetwork, (int)msgs, args);
            else if (IsDestroyed)
                Error("Destroyed {1} attempting to send Msgs.{2}. Parent = {0} ", ParentName, ToString(), msgs.ToString());
            else
                Error("Cannot send Msgs.{2} for {1} has not yet been announced. Parent = {0} ", ParentName, ToString(), msgs.ToString());
        }

        public static NetObjX LookupNetObj(uint idNetwork)
        {
            return World.NetObjs.Find(idNetwork);
        }
    }
}
