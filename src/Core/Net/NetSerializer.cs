/*
 * Turns objects into a compact byte stream and back, and buffers outgoing bytes for hand-off
 * between threads. ReadObject and WriteObject look up a function for each type. Explicit
 * registrations are checked first, then ones made on first use, which cover enums, List<T> and
 * other non-primitive types through reflection. Field values and list items recurse through the
 * same lookup. Reflected objects and list items carry a numeric id taken from the list given to
 * RegisterAutoTypesList, so both ends must register the same list in the same order. Integers use
 * a variable-length encoding of one to five bytes. Outbox gathers bytes, and OutboxLocker moves
 * them under a lock into a second stream that a receiving side drains.
 */
using Core.Server;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

namespace Core.Net
{
    /// <summary>
    /// A single depth counter is shared by reading and writing, and each top-level ReadObject or
    /// WriteObject call resets it.
    /// </summary>
    public class NetSerializer
    {
        /// <summary>
        /// Reads one value of the registered type and returns it boxed. It must leave the reader
        /// just past that value, because the next field or item is read from there.
        /// </summary>
        public delegate object ReadFunc(BinaryReader reader);
        /// <summary>
        /// Receives the value boxed as object and casts it back to the type it was registered for.
        /// </summary>
        public delegate void WriteFunc(object obj, BinaryWriter writer);
        /// <summary>
        /// Private instance fields are reflected as well as public ones, so both sides must declare
        /// the same fields in the same order for auto objects to line up. Static and const fields
        /// are not part of an object and are left out.
        /// </summary>
        const BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        /// <summary>
        /// Explicit registrations, checked before the auto tables. Enums registered on first use
        /// also land here, because auto-registration calls RegisterType for them.
        /// </summary>
        readonly Dictionary<Type, ReadFunc> readerTypes = new Dictionary<Type, ReadFunc>();
        readonly Dictionary<Type, WriteFunc> writerTypes = new Dictionary<Type, WriteFunc>();
        /// <summary>
        /// Filled on first use of a type by AutoRegisterTypeForReading and
        /// AutoRegisterTypeForWriting. Each entry points to the reflective object handler or the
        /// list handler.
        /// </summary>
        readonly Dictionary<Type, ReadFunc> readerAutoTypes = new Dictionary<Type, ReadFunc>();
        readonly Dictionary<Type, WriteFunc> writerAutoTypes = new Dictionary<Type, WriteFunc>();

        /// <summary>
        /// Built-in types. int and uint share the compressed encoding, so -1 as an int travels as
        /// uint.MaxValue, which takes a single byte.
        /// </summary>
        public NetSerializer()
        {
            RegisterType(typeof(bool), ReadBool, WriteBool);
            RegisterType(typeof(byte), ReadByte, WriteByte);
            RegisterType(typeof(float), ReadFloat, WriteFloat);
            RegisterType(typeof(int), ReadIntCompressed, WriteIntCompressed);
            RegisterType(typeof(uint), ReadUIntCompressed, WriteUIntCompressed);
            RegisterType(typeof(string), ReadString, WriteString);
            RegisterType(typeof(Pos), ReadPos, WritePos);
            RegisterType(typeof(Spot), ReadSpot, WriteSpot);
        }

        public void RegisterType(Type type, ReadFunc readfunc, WriteFunc writefunc)
        {
            // Dictionary.Add throws if the type is already in this table, and that includes the
            // built-ins and enums auto-registered on first use.
            readerTypes.Add(type, readfunc);
            writerTypes.Add(type, writefunc);
        }

        /// <summary>
        /// Registers only the reading side. Writing this type still falls through to
        /// auto-registration unless a writer is registered separately.
        /// </summary>
        public void RegisterType(Type type, ReadFunc readfunc)
        {
            readerTypes.Add(type, readfunc);
        }

        void RegisterAutoType(Type type, ReadFunc readfunc)
        {
            readerAutoTypes.Add(type, readfunc);
        }

        void RegisterAutoType(Type type, WriteFunc writefunc)
        {
            writerAutoTypes.Add(type, writefunc);
        }

        public void RegisterType(Type type, WriteFunc writefunc)
        {
            writerTypes.Add(type, writefunc);
        }

        public bool IsTypeRegisteredForReading(Type type)
        {
            // Also true for types auto-registered by an earlier call, so the answer for a new type
            // can change after its first read.
            return readerTypes.ContainsKey(type) || readerAutoTypes.ContainsKey(type);
        }

        public bool IsTypeRegisteredForWriting(Type type)
        {
            return writerTypes.ContainsKey(type) || writerAutoTypes.ContainsKey(type);
        }

        /// <summary>
        /// The depth counter is reset here at the top-level call. Each level of nesting, and each
        /// re-entry after auto-registration, counts toward the limit of 100.
        /// </summary>
        public object ReadObject(Type type, BinaryReader reader)
        {
            cycleChecker = 0;
            return ReadObjectPrivate(type, reader);
        }

        object ReadObjectPrivate(Type type, BinaryReader reader)
        {
            // This counts nesting depth: it goes back down when the call returns, so a flat object
            // with many fields or a long list doesn't trip the limit.
            cycleChecker++;
            // Without this limit, an object graph that reaches itself through its fields would
            // recurse until the stack ran out. The limit turns that into an exception naming the
            // type that was reached.
            if (cycleChecker > 100)
            {
                throw new Exception("possible cycle, " + type.Name);
            }

            try
            {
                ReadFunc readfunc;
                // Find (Core's Dictionary extension in Types.cs) returns null when the key is
                // missing.
                if ((readfunc = readerTypes.Find(type)) != null)
                    return readfunc(reader);
                if ((readfunc = readerAutoTypes.Find(type)) != null)
                    return readfunc(reader);

                // We didn't find a registered (standard or auto type) for this type, so we must auto-register it.
                AutoRegisterTypeForReading(type);

                // Then re-call yourself to have it get the already auto-registered type.
                return ReadObjectPrivate(type, reader);
            }
            finally
            {
                // Runs on return and on exception alike, so the count always matches the current
                // nesting depth.
                cycleChecker--;
            }
        }

        public void WriteObject(object obj, Type type, BinaryWriter writer)
        {
            cycleChecker = 0;
            WriteObjectPrivate(obj, type, writer);
        }
        void WriteObjectPrivate(object obj, Type type, BinaryWriter writer)
        {
            // Same limit of 100 as on the read side, on the same shared counter.
            cycleChecker++;
            if (cycleChecker > 100)
            {
                throw new Exception("possible cycle, " + type.Name);
            }

            try
            {
                WriteFunc writefunc;
                if ((writefunc = writerTypes.Find(type)) != null)
                {
                    writefunc(obj, writer);
                    return;
                }
                if ((writefunc = writerAutoTypes.Find(type)) != null)
                {
                    writefunc(obj, writer);
                    return;
                }

                // We didn't find a registered (standard or auto type) for this type, so we must auto-register it.
                AutoRegisterTypeForWriting(type);

                // Then re-call yourself to have it get the already auto-registered type.
                WriteObjectPrivate(obj, type, writer);
            }
            finally
            {
                cycleChecker--;
            }
        }

        void AutoRegisterTypeForWriting(Type type)
        {
            // Enums travel as their compressed int value with no type id, so the reader must
            // expect the same enum type at that spot.
            if (type.IsEnum)
                RegisterType(type, WriteIntCompressed);
            else if (!type.IsPrimitive)
            {
                // Only constructed List<T> types take the list path. Every other non-primitive
                // type, structs included, is reflected field by field.
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    RegisterAutoType(type, WriteListOfObjects);
                else
                    RegisterAutoType(type, WriteAutoObject);
            }
            else
            {
                // Primitive types without a built-in entry, such as long or double, end up here.
                ThrowUnhandledTypeError(type);
            }
        }

        void AutoRegisterTypeForReading(Type type)
        {
            // Must choose the same handler as AutoRegisterTypeForWriting for the same type, or the
            // bytes won't line up.
            if (type.IsEnum)
                RegisterType(type, ReadIntCompressed);
            else if (!type.IsPrimitive)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    RegisterAutoType(type, ReadListOfObjects);
                else
                    RegisterAutoType(type, ReadAutoObject);
            }
            else
                ThrowUnhandledTypeError(type);
        }

        private void ThrowUnhandledTypeError(Type type)
        {
            throw new Exception(string.Format("NetSerializer: We don't handle the type of {0}. Consider preregistering this type with a custom serializer.", type));
        }

        /// <summary>
        /// Writes the id of the runtime type, then that type's fields. A subclass instance held in
        /// a field of base type is therefore read back as the subclass. A null value is written as
        /// the id of NullObject and nothing else, so NullObject has to be in the registered type
        /// list.
        /// </summary>
        private void WriteAutoObject(object obj, BinaryWriter writer)
        {
            Type type = obj != null ? obj.GetType() : typeof(NullObject);
            WriteType(type, writer);

            // The order GetFields returns is the order the fields take on the wire.
            FieldInfo[] infos = type.GetFields(bindingFlags);
            foreach (FieldInfo info in infos)
            {
                // Fields marked [NonSerialized] are skipped on both sides. After reading, they
                // keep whatever the parameterless constructor gave them.
                if (info.IsNotSerialized)
                    continue;
                // The declared field type picks the handler, and the handler may then look at the
                // runtime type, as this method does.
                WriteObjectPrivate(info.GetValue(obj), info.FieldType, writer);
            }
        }

        private object ReadAutoObject(BinaryReader reader)
        {
            Type type = ReadType(reader);
            if (type == typeof(NullObject))
                return null;

            // Classes need a public parameterless constructor here, while structs are created
            // zeroed. Each field is then overwritten in the same order it was written.
            object obj = Activator.CreateInstance(type);
            FieldInfo[] infos = type.GetFields(bindingFlags);
            foreach (FieldInfo info in infos)
            {
                if (info.IsNotSerialized)
                    continue;
                info.SetValue(obj, ReadObjectPrivate(info.FieldType, reader));
            }

            return obj;
        }

        /// <summary>
        /// Layout is the list type id, the compressed count, then for each item its runtime type id
        /// followed by the item through normal dispatch. For a List&lt;int&gt; holding 5 and 300,
        /// that is the list id, then 2, then the int id and 5, then the int id and the bytes 201
        /// and 99 (300 - 201 = 99). So int itself must be in the registered type list too. Items of
        /// auto types write their id a second time inside WriteAutoObject.
        /// </summary>
        private void WriteListOfObjects(object obj, BinaryWriter writer)
        {
            Type type = obj.GetType();
            WriteType(type, writer);

            var list = obj as System.Collections.IList;

            writer.WriteIntCompressed(list.Count);

            // A null item has no runtime type, so item.GetType() throws for it.
            foreach (var item in list)
            {
                Type itemtype = item.GetType();
                WriteType(itemtype, writer);
                WriteObjectPrivate(item, itemtype, writer);
            }
        }

        private object ReadListOfObjects(BinaryReader reader)
        {
            Type type = ReadType(reader);
            // Created through its parameterless constructor, then filled through the non-generic
            // IList.Add, which checks each item against the element type.
            var list = Activator.CreateInstance(type) as System.Collections.IList;

            int count = reader.ReadIntCompressed();
            // Runs exactly count times. A count of zero, or one that decodes as negative, adds
            // nothing.
            while (--count >= 0)
            {
                Type itemtype = ReadType(reader);
                list.Add(ReadObjectPrivate(itemtype, reader));
            }

            return list;
        }

        #region Standard read/write methods

        static object ReadBool(BinaryReader reader)
        {
            return reader.ReadBoolean();
        }

        static object ReadByte(BinaryReader reader)
        {
            return reader.ReadByte();
        }

        static object ReadFloat(BinaryReader reader)
        {
            return reader.ReadSingle();
        }

        /// <summary>
        /// Uses the unsigned encoding, and the cast back to int restores negative values; for
        /// example, uint.MaxValue becomes -1.
        /// </summary>
        static object ReadIntCompressed(BinaryReader reader)
        {
            return (int)reader.ReadUIntCompressed();
        }

        static object ReadUIntCompressed(BinaryReader reader)
        {
            return reader.ReadUIntCompressed();
        }

        static object ReadString(BinaryReader reader)
        {
            return reader.ReadString();
        }

        static object ReadPos(BinaryReader reader)
        {
            // Two raw 4-byte floats, x then y, the same layout that Outbox.Write(Pos) produces.
            return new Pos { x = reader.ReadSingle(), y = reader.ReadSingle() };
        }

        static object ReadSpot(BinaryReader reader)
        {
            // Unlike Pos, Spot's coordinates are compressed ints, so small values take one byte
            // each.
            return new Spot { x = reader.ReadIntCompressed(), y = reader.ReadIntCompressed() };
        }

        static void WriteBool(object obj, BinaryWriter writer)
        {
            writer.Write((bool)obj);
        }

        static void WriteByte(object obj, BinaryWriter writer)
        {
            writer.Write((byte)obj);
        }

        static void WriteFloat(object obj, BinaryWriter writer)
        {
            writer.Write((float)obj);
        }

        static void WriteIntCompressed(object obj, BinaryWriter writer)
        {
            writer.WriteIntCompressed((int)obj);
        }

        static void WriteUIntCompressed(object obj, BinaryWriter writer)
        {
            writer.WriteUIntCompressed((uint)obj);
        }

        static void WriteString(object obj, BinaryWriter writer)
        {
            writer.Write((string)obj);
        }

        static void WritePos(object obj, BinaryWriter writer)
        {
            Pos pos = (Pos)obj;
            writer.Write(pos.x);
            writer.Write(pos.y);
        }

        static void WriteSpot(object obj, BinaryWriter writer)
        {
            Spot spot = (Spot)obj;
            writer.WriteIntCompressed(spot.x);
            writer.WriteIntCompressed(spot.y);
        }
        #endregion

        /// <summary>
        /// Marker type whose id stands for a null reference written by WriteAutoObject. It has no
        /// fields, so nothing follows its id.
        /// </summary>
        public class NullObject { }

        #region Lists of types
        /// <summary>
        /// Both members hold the same mapping. The dictionary turns a type into its id for writing,
        /// and the list turns an id back into a type for reading.
        /// </summary>
        Dictionary<Type, int> autoTypesDictionary;
        List<Type> autoTypesList;

        public void RegisterAutoTypesList(List<Type> types)
        {
            // Each call replaces the previous mapping entirely, and it has to run before any auto
            // type is written or read.
            autoTypesDictionary = new Dictionary<Type, int>(types.Count);
            autoTypesList = new List<Type>(types.Count);
            foreach (var type in types)
            {
                // Duplicates are skipped so that ids stay contiguous: the list [A, B, A, C] gives
                // A=0, B=1, C=2.
                if (autoTypesDictionary.ContainsKey(type))
                    continue;
                autoTypesDictionary.Add(type, autoTypesList.Count);
                autoTypesList.Add(type);
            }
            autoTypesList.TrimExcess();
        }

        void WriteType(Type type, BinaryWriter writer)
        {
            int typeId;
            // A type missing from the list fails here, before any field of that object is written.
            // This includes NullObject and the item types of lists.
            if (!autoTypesDictionary.TryGetValue(type, out typeId))
                throw new Exception(string.Format("Type {0} must be marked with [NetSerialize] attribute (or the class/struct that contains it).", type));
            writer.WriteIntCompressed(typeId);
        }

        Type ReadType(BinaryReader reader)
        {
            int typeId = reader.ReadIntCompressed();
            // Ids come off the wire as a uint cast to int, so very large values show up as
            // negative and are rejected along with ids past the end.
            if (autoTypesList == null || typeId < 0 || typeId >= autoTypesList.Count)
                throw new Exception(string.Format("NetSerializer: Unknown type id {0}.", typeId));
            return autoTypesList[typeId];
        }
        #endregion

        int cycleChecker = 0;
    }

    public static class BinaryStreamExtensions
    {
        public static int ReadIntCompressed(this BinaryReader reader)
        {
            return (int)reader.ReadUIntCompressed();
        }

        public static uint ReadUIntCompressed(this BinaryReader reader)
        {
            // Values from 13513 to 79047 use lead byte 253, meaning 13512 plus a little-endian
            // ushort, three bytes in all. Larger values take five bytes. Lead byte 255 on its own
            // stands for uint.MaxValue.
            uint b = reader.ReadByte();

            // 0-200 represent themselves
            if (b <= 200)
            {
                return b;
            }
            // 201-252 encode up to 13512 inclusive
            else if (b <= 252)
            {
                // Each lead byte covers a block of 256 values, starting at 201. The top of the
                // range, 252 followed by 255, gives 51*256 + 201 + 255 = 13512.
                uint value = (b - 201) * (uint)(byte.MaxValue + 1) + 201;

                value += reader.ReadByte();
                return value;
            }
            // 253 means uint16 value follows
            else if (b == 253)
                return reader.ReadUInt16() + 13512u;
            // 254 means int32 value follows
            else if (b == 254)
                return reader.ReadUInt32();
            else
                return uint.MaxValue;
        }

        /// <summary>
        /// Writes any 32-bit integer.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="writer"></param>
        public static void WriteIntCompressed(this BinaryWriter writer, int n)
        {
            // Negative ints go through the uint cast. -1 becomes uint.MaxValue and takes one byte,
            // while any other negative value takes five.
            writer.WriteUIntCompressed((uint)n);
        }

        /// <summary>
        /// Writes any 32-bit unsigned integer.
        /// </summary>
        /// <param name="n"></param>
        /// <param name="writer"></param>
        public static void WriteUIntCompressed(this BinaryWriter writer, uint n)
        {
            if (n <= 200)
            {
                writer.Write((byte)n);
            }
            else if (n <= 13512)
            {
                // Example: for 1000, 1000 - 201 = 799 and r = 3, so the bytes are 204 and 799 -
                // 768 = 31. The reader reverses this as 3*256 + 201 + 31 = 1000.
                n -= 201;

                uint r = (n / ((byte.MaxValue + 1)));

                writer.Write((byte)((byte)r + 201));
                writer.Write((byte)((n - r * (byte.MaxValue + 1))));
            }
            else if (n <= 79047)
            {
                // 20000 is written as 253 followed by 6488. 79047 (13512 + 65535) is the largest
                // value this form reaches, and 13512 itself is taken by the branch above.
                writer.Write((byte)253);
                writer.Write((ushort)(n - 13512));
            }
            else if (n == uint.MaxValue)
                writer.Write((byte)255);
            else
            {
                writer.Write((byte)254);
                writer.Write(n);
            }
        }
    }
    
    /// <summary>
    /// Pairs a growable MemoryStream with a BinaryWriter over it. The writer appends at the
    /// stream's position, and SetLength(0) moves that position back to zero, so clearing also
    /// rewinds where the next write goes.
    /// </summary>
    public class WriterStream
    {
        public BinaryWriter Writer;
        public MemoryStream MemoryStream;
        public WriterStream()
        {
            this.MemoryStream = new MemoryStream();
            this.Writer = new BinaryWriter(this.MemoryStream);
        }
    }

    /// <summary>
    /// Outgoing data buffer.
    /// </summary>
    public class Outbox
    {
        public WriterStream Stream;
        public NetSerializer NetSerializer;

        public Outbox(NetSerializer netSerializer)
        {
            this.Stream = new WriterStream();
            this.NetSerializer = netSerializer;
        }

        public void Clear()
        {
            this.Stream.MemoryStream.SetLength(0);
        }

        public bool IsEmpty { get { return this.Stream.MemoryStream.Length == 0; } }

        /// <summary>
        /// If you use the locker for sending, then by necessity you must deliberately install it into the Outbox.Stream,
        /// but only after emptying into the Locker.Stream.        
        /// We do not automatically write the msgCore.DoneSending, because in server you might be writing to One player, or to All players.        
        /// </summary>
        public void MoveOutboxToLocker(ref WriterStream streamPrevious)
        {
            // With nothing to hand over, the locker stream is left as it is.
            if (IsEmpty)
                return;

            // If Stream has moved all its messages to LockerPrevious, then swap them.
            // That's a more efficient operation than the [else if] choice below, so standard usage should swap stream buffers whenever possible.          
            bool isNotMoved = streamPrevious.MemoryStream.Length > 0;
            // When the locker stream is empty, the two WriterStream objects trade places through
            // the ref parameter. No bytes are copied, and the emptied locker stream becomes the
            // new outbox stream.
            if (!isNotMoved)
            {
                WriterStream temp = this.Stream;
                this.Stream = streamPrevious;
                streamPrevious = temp;
            }
            // Better that locker wait, than that real-time code stall in SendMsg().
            else
            {
                // If Locker has not moved all of its messages to LockerPrevious, then we must continue to append to Stream.
                streamPrevious.MemoryStream.Write(this.Stream.MemoryStream.GetBuffer(), 0, (int)this.Stream.MemoryStream.Position);
                // The outbox bytes up to its Position were appended after the locker's pending
                // bytes, which keeps the message order. Clearing here lets the next writes start
                // at zero.
                this.Stream.MemoryStream.SetLength(0);
            }
        }

        // A few random utility functions ////////////////////////////////////////////

        public void Write(CoreMsgs msg)
        {
            // The message code goes out as a compressed uint, the same bytes WriteIntCompressed
            // gives for its int value.
            Write((uint)msg);
        }

        public void Write(byte b)
        {
            Stream.Writer.Write(b);
        }

        public void Write(string s)
        {
            // BinaryWriter's length-prefixed string, which BinaryReader.ReadString reads back.
            Stream.Writer.Write(s);
        }

        void WriteUncompressed(ushort n)
        {
            Stream.Writer.Write(n);
        }

        public void WriteNetSerializableObject(object obj, Type type)
        {
            this.NetSerializer.WriteObject(obj, type, this.Stream.Writer);
        }

        public void WriteNetSerializableObject(object obj)
        {
            // obj.GetType() throws on null. To send a null, use the overload that takes a declared
            // type.
            this.NetSerializer.WriteObject(obj, obj.GetType(), this.Stream.Writer);
        }

        public void WriteIntUncompressed(uint n)
        {
            // A fixed four bytes, not the compressed form.
            Stream.Writer.Write(n);
        }

        public void WriteIntUncompressed(int n)
        {
            Stream.Writer.Write(n);
        }

        public void Write(uint n)
        {
            this.Stream.Writer.WriteUIntCompressed(n);
        }

        public void Write(int n)
        {
            // Same bytes as WriteIntCompressed.
            Write((uint)n);
        }

        public void Write(Pos pos)
        {
            Stream.Writer.Write(pos.x);
            Stream.Writer.Write(pos.y);
        }
    }

    /// <summary>
    /// Mutex-controlled Outbox provides thread safety for sender/unchatty thread split.
    /// </summary>
    public class OutboxLocker
    {
        public Outbox Outbox;
        /// <summary>
        /// Holds bytes moved out of Outbox and not yet collected. The two transfer methods touch it
        /// only inside lock(this).
        /// </summary>
        WriterStream stream; // locked
        
        public OutboxLocker(NetSerializer netSerializer)
        {
            this.stream = new WriterStream();
            this.Outbox = new Outbox(netSerializer);
        }

        public bool IsEmpty { get { return this.stream.MemoryStream.Length == 0; } }

        /// <summary>
        /// Packet assembly in receiver thread.
        /// </summary>
        public void CopyLockerToInbox_ReceiverThread(MemoryStream stream)
        {
            lock (this)
            {
                if (this.IsEmpty)
                    return;
                // Copies up to Position and then clears, so each byte reaches the target stream
                // once.
                stream.Write(this.stream.MemoryStream.GetBuffer(), 0, (int)this.stream.MemoryStream.Position);
                this.stream.MemoryStream.SetLength(0);
            }
        }

        /// <summary>
        /// Sender thread.
        /// </summary>
        public void MoveOutboxToLocker_SenderThread()
        {
            lock (this)
            {
                // Passing the field by ref lets MoveOutboxToLocker swap which WriterStream this
                // locker holds.
                this.Outbox.MoveOutboxToLocker(ref this.stream);
            }
        }
    }
}
