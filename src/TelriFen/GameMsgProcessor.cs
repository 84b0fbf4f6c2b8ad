/*
 * Dispatches game messages to handler methods on networked objects by reflection. Handlers sit in
 * a list indexed by message value minus 4, which RegisterMsgHandler fills. OnNewMsg reads the
 * target object's id and looks it up through the supplied function. It then reads one argument per
 * handler parameter and invokes the handler on that target.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Core;
using Core.Net;

namespace TelriFen
{
    public class GameMsgProcessor : MsgProcessor
    {
        Func<uint, object> LookupObjectFunc;
        List<MethodInfo> MsgHandlers;

        public GameMsgProcessor(Func<uint, object> lookupObjectFunc)
        {
            LookupObjectFunc = lookupObjectFunc;

            MsgHandlers = new List<MethodInfo>(256);
            // Start with 256 null slots so that Count, not just capacity, covers indexes 0 to 255.
            MsgHandlers.AddRange(new MethodInfo[256]);
        }

        /// <summary>
        /// Game messages start at value 4, and lower values map to negative indexes; for example,
        /// message 4 is slot 0 and message 9 is slot 5.
        /// </summary>
        int GetMsgIndex(int msg) { return msg - 4; }

        public void RegisterMsgHandler(Msgs msg, MethodInfo method)
        {
            int i = GetMsgIndex((int)msg);
            // Growth past the end is capped at 50 slots: with 256 slots, message 264 (index 260)
            // adds 5, while message 320 (index 316) would need 61 and is refused with an error.
            if (i >= MsgHandlers.Count)
            {
                int grow = i - MsgHandlers.Count + 1;
                if (grow > 50)
                {
                    Log.PrimaryInstance.Error("Failed to register msg handler");
                    return;
                }
                MsgHandlers.AddRange(new MethodInfo[grow]);
            }

            // The first registration for a message wins: registering the same method again is
            // ignored silently, and a different method only logs an error.
            if (MsgHandlers[i] != null)
            {
                if (MsgHandlers[i].MethodHandle != method.MethodHandle)
                    Log.PrimaryInstance.Error("Msgs.{0} cannot regiser {1}.{2} as msg is already used by {3}.{4} ", msg, method.DeclaringType, method, MsgHandlers[i].DeclaringType, MsgHandlers[i]);
                return;
            }

            MsgHandlers[i] = method;
        }

        protected override bool OnNewMsg(Inbox inbox, int msg, out object objTarget)
        {
            int i = GetMsgIndex(msg);
            // Casting to uint turns negative indexes into huge values, so messages below 4 are
            // rejected here along with those past the end; message 3, for example, gives -1, read
            // as 4294967295.
            if ((uint)i >= MsgHandlers.Count)
            {
                objTarget = null;
                return false;
            }
            MethodInfo method = MsgHandlers[i];

            uint idObjTarget = inbox.ReadUIntCompressed();
            objTarget = LookupObjectFunc(idObjTarget);

            if (method == null)
                return false;

            ParameterInfo[] methodParams = method.GetParameters();
            object[] invokeParams = new object[methodParams.Length];
            int p = 0;
            foreach (ParameterInfo pi in methodParams)
            {
                invokeParams[p] = inbox.ReadNetSerializableObject(pi.ParameterType);
                p++;
            }

            // When no object matches the id, the arguments have still been read and true is
            // returned without invoking anything.
            if (objTarget != null)
            {
                try
                {
                    method.Invoke(objTarget, invokeParams);
                }
                catch (TargetInvocationException e)
                {
                    throw e.InnerException; // unwrap exception
                }
            }

            return true;
        }

        public override string GetMsgName(int msg)
        {
            if (msg >= 4 && msg <= 10)
                return "Msgs." + ((Msgs)msg).ToString();
            else if (msg >= 0 && msg <= 4)
                return "CoreMsgs." + ((CoreMsgs)msg).ToString();

            return msg.ToString();
        }

        public override bool IsMsgRegistered(int msg)
        {
            int i = GetMsgIndex(msg);
            if ((uint)i < MsgHandlers.Count)
                return MsgHandlers[i] != null;

            return base.IsMsgRegistered(msg); // check core msgs
        }
    }
}
