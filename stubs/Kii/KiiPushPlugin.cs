// Stand-in for Kii's Unity push plugin (KiiCorp.Cloud.Unity): there is no push service, so registration answers with an error and no message ever arrives.
using System;
using System.Collections.Generic;

namespace KiiCorp.Cloud.Unity
{
    public delegate void KiiPushMessageReceivedCallback(ReceivedMessage message);

    public delegate void KiiRegisterPushCallback(string pushToken, Exception exception);

    public class KiiPushPlugin : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Never raised: no push message can arrive, so handlers are not kept.
        /// </summary>
        public event KiiPushMessageReceivedCallback OnPushMessageReceived
        {
            add
            {
            }
            remove
            {
            }
        }

        /// <summary>
        /// The callback gets no token and an exception before this returns.
        /// </summary>
        public void RegisterPush(KiiRegisterPushCallback callback)
        {
            callback(null, new Exception("Kii: no push service here; push not registered"));
        }

        /// <summary>
        /// The payload of the last push message that started the app: null, since none ever
        /// arrives.
        /// </summary>
        public static string GetLastMessage()
        {
            return null;
        }
    }

    /// <summary>
    /// A received push message: its kind and its string fields.
    /// </summary>
    public class ReceivedMessage
    {
        readonly Dictionary<string, string> fields;

        internal ReceivedMessage(MessageType type, Dictionary<string, string> fields)
        {
            PushMessageType = type;
            this.fields = fields;
        }

        public enum MessageType
        {
            PUSH_TO_APP,
            PUSH_TO_USER,
            DIRECT_PUSH
        }

        public MessageType PushMessageType { get; private set; }

        /// <summary>
        /// The field's value; null when the message has no such field.
        /// </summary>
        public string GetString(string key)
        {
            string value;
            fields.TryGetValue(key, out value);
            return value;
        }
    }
}
