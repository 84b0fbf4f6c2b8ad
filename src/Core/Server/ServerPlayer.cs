using Core.Net;
using Core.Client;

namespace Core.Server
{
    /// <summary>
    /// Server-side representation of the NetClient.    
    /// </summary>
	public class ServerPlayer : ServerObj
    {
        public bool IsHost { get; set; }    
        public Inbox Inbox { get; private set; }
        public string PlayerName;

        /// <summary>
        /// The Inbox shares the server's serializer, so both use the same auto-type ids.
        /// </summary>
        private ServerPlayer(NetServer server)
        {
            Inbox = new Inbox(this, server.NetSerializer);
        }

        /// <summary>
        /// Initialize a player who will not be sending messages because the game server will be
        /// accessed by direct call. Although the NetClient won't run in its own thread, 
        /// the two will synchronize by crossing a library boundary, blocking and stalling on function call entrance and exit.
        /// </summary>
        public static ServerPlayer CreatePlayerForInProcessServer(NetServer server)
        {
            return new ServerPlayer(server);
        }

        public void ReceiveMsgs(MsgProcessor msgProcessor)
        {
            this.Inbox.ProcessMsgs(msgProcessor);
        }

        /// <summary>
        /// Must mirror ReadLogonMsg: the Logon id, then the name as a length-prefixed string.
        /// </summary>
        public static void WriteLogonMsg(Outbox outbox, NetClient client)
        {
            outbox.Write(CoreMsgs.Logon);
            outbox.Write(client.PlayerName);
        }

        public static void ReadLogonMsg(Inbox inbox)
        {
            // The cast result is not checked, so the inbox must belong to a ServerPlayer.
            ServerPlayer serverPlayer = inbox.Parent as ServerPlayer;
            serverPlayer.PlayerName = inbox.ReadString();
        }
    }
}
