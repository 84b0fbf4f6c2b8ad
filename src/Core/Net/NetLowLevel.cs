/*
 * Reads network messages from memory. Each Inbox holds a MemoryStream that its OutboxLocker fills,
 * read through a BinaryReader and compressed integer reads. MsgProcessor reads one message id at a
 * time and offers it first to the subclass's OnNewMsg, then to the registered core handlers. Every
 * handler must consume exactly its own message's bytes, because the next read is taken as the next
 * message id. The inbox is truncated after each pass, whether or not it succeeded.
 */
using System;
using System.IO;

namespace Core.Net
{
    public class ReaderStream
    {
        public BinaryReader Reader;
        public MemoryStream MemoryStream;

        public ReaderStream(Int32 sizeInitial)
        {
            this.MemoryStream = new MemoryStream(sizeInitial);
            this.Reader = new BinaryReader(this.MemoryStream);
        }

    }

    /// <summary>
    /// Parent identifies the inbox's owner in log messages through GetParentName.
    /// </summary>
    public class Inbox
    {
        private BinaryReader reader;
        private MemoryStream stream;

        public object Parent;
        public NetSerializer NetSerializer;
        public Inbox(object parent, NetSerializer netSerializer)
        {
            this.Parent = parent;
            this.NetSerializer = netSerializer;
            this.stream = new MemoryStream();
            this.reader = new BinaryReader(stream);
        }
        /// <summary>
        /// IsEmpty depends on the bytes stored, while the read properties depend on Position, which
        /// every read advances.
        /// </summary>
        public bool IsEmpty { get { return stream.Length == 0; } }
        public bool IsReadingComplete { get { return stream.Position >= stream.Length; } }
        public int CountBytesRead { get { return (int)stream.Position; } }
        public int CountBytesPending { get { return (int)(stream.Length - stream.Position); } }
        public void GetMsgs_ReceiverThread(OutboxLocker outboxLocker)
        {
            outboxLocker.CopyLockerToInbox_ReceiverThread(stream);
        }
        public void ProcessMsgs(MsgProcessor msgProcessor)
        {
            msgProcessor.ProcessMsgs(this);
        }

        /// <summary>
        /// Rewinds to the first byte so that processing starts at the first message.
        /// </summary>
        public void StartRead()
        {
            stream.Seek(0, SeekOrigin.Begin);
        }
        /// <summary>
        /// Truncates to zero bytes, so IsEmpty stays true until the locker copies in new bytes.
        /// </summary>
        public void EndRead()
        {
            stream.SetLength(0);
        }

        public string ReadString()
        {
            return reader.ReadString();
        }

        public byte ReadByte()
        {
            return reader.ReadByte();
        }

        UInt32 ReadUInt()
        {
            return reader.ReadUInt32();
        }

        Int32 ReadUShort()
        {
            return reader.ReadUInt16();
        }

        public float ReadFloat()
        {
            return reader.ReadSingle();
        }

        public object ReadNetSerializableObject(Type type)
        {
            return NetSerializer.ReadObject(type, reader);
        }
        public uint ReadUIntCompressed()
        {
            return this.reader.ReadUIntCompressed();
        }
        /// <summary>
        /// Reinterprets the unsigned value, so values above int.MaxValue come out negative.
        /// </summary>
        public int ReadIntCompressed()
        {
            return (int)this.ReadUIntCompressed();
        }
        /// <summary>
        /// Reads x and then y as two 32-bit floats.
        /// </summary>
        public Core.Pos ReadPos()
        {
            return new Pos(reader.ReadSingle(), reader.ReadSingle());
        }
    }

    public abstract class MsgProcessor
    {
        /// <summary>
        /// Has four slots, so CoreMsgs values must be 0 to 3. A larger value makes
        /// RegisterCoreMsgHandler throw.
        /// </summary>
        Action<Inbox>[] CoreMsgHandlers = new Action<Inbox>[4];
        protected abstract bool OnNewMsg(Inbox inbox, int msg, out object target);
        public abstract string GetMsgName(int msg);
        public void RegisterCoreMsgHandler(CoreMsgs msgtype, Action<Inbox> func)
        {
            CoreMsgHandlers[(Int32)msgtype] = func;
        }
        /// <summary>
        /// For each message id, OnNewMsg returning true means the message was handled, and the core
        /// handlers are skipped. A message handled by neither is logged and ends the loop, and
        /// EndRead then discards the unread bytes.
        /// </summary>
        public void ProcessMsgs(Inbox inbox)
        {
            if (!inbox.IsEmpty)
            {
                inbox.StartRead();

                Int32 msgPrev = 0;
                Int32 msgNew = 0;
                try
                {
                    while (!inbox.IsReadingComplete)
                    {
                        msgPrev = msgNew;
                        msgNew = inbox.ReadIntCompressed();
                        {
                            object target;
                            if (OnNewMsg(inbox, msgNew, out target))
                            {
                                continue;
                            }


                            // Casting to unsigned turns negative ids into huge values, so -1
                            // becomes 4294967295 and fails the bounds check.
                            if ((UInt32)msgNew < CoreMsgHandlers.Length)
                            {
                                var CoreMsgHandler = CoreMsgHandlers[msgNew];
                                if (CoreMsgHandler != null)
                                {
                                    CoreMsgHandler(inbox);
                                    continue;
                                }
                            }


                            Core.Log.PrimaryInstance.Error("Unhandled msg type: {0} for {1} from {2}. Stream bytes recently read: {3}. Stream remaining {4}. Previous msg was {5}.{6}",
                                this.GetMsgName(msgNew),
                                (target == null) ? "[unknown]" : target.ToString(),
                                this.GetParentName(inbox),
                                inbox.CountBytesRead,
                                inbox.CountBytesPending,
                                this.GetMsgName(msgPrev),
                                this.IsMsgRegistered(msgNew) ? string.Empty : " There are no methods marked as [MsgReceiver] for this msg type.");
                            break;
                        }
                    }
                }
                finally
                {
                    // The inbox is cleared even when a handler throws, so the next batch doesn't
                    // replay messages already read.
                    inbox.EndRead();
                }
            }
        }
        /// <summary>
        /// The base class knows only the core handlers, and subclasses can override this to report
        /// their own.
        /// </summary>
        public virtual bool IsMsgRegistered(int msg)
        {
            if ((UInt32)msg < CoreMsgHandlers.Length)
            {
                return CoreMsgHandlers[msg] != null;
            }
            return false;
        }

        /// <summary>
        /// A server player with an empty or null name is shown as "[Net Player]". A client inbox
        /// returns PlayerName as it is. Any other owner is reported as "Server Connection".
        /// </summary>
        public string GetParentName(Inbox inbox)
        {
            var player = inbox.Parent as Core.Server.ServerPlayer;
            if (player != null)
            {
                if (player.PlayerName == null || player.PlayerName.Length == 0)
                    return "[Net Player]";
                else
                    return player.PlayerName;
            }

            var client = inbox.Parent as Client.NetClient;
            if (client != null)
            {
                return client.PlayerName;
            }
            return "Server Connection";
        }


    }

}
