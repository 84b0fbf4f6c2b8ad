// Stand-in for Kii's Unity push plugin (KiiCorp.Cloud.Unity): offline; registration answers a local token, and the messages written to kii_push_inbox.json under Application.persistentDataPath arrive at the next frame that has a handler, the last one kept in kii_push_last.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace KiiCorp.Cloud.Unity
{
    public delegate void KiiPushMessageReceivedCallback(ReceivedMessage message);

    public delegate void KiiRegisterPushCallback(string pushToken, Exception exception);

    public class KiiPushPlugin : UnityEngine.MonoBehaviour
    {
        const string InboxFile = "kii_push_inbox.json";
        const string LastMessageFile = "kii_push_last.json";

        /// <summary>
        /// Raised for each message of the inbox file: a JSON array of objects, each with "type"
        /// (PUSH_TO_APP, PUSH_TO_USER or DIRECT_PUSH) and string fields. The file is read and
        /// removed at the first frame that has a handler.
        /// </summary>
        public event KiiPushMessageReceivedCallback OnPushMessageReceived;

        /// <summary>
        /// The callback gets a local token and no exception before this returns.
        /// </summary>
        public void RegisterPush(KiiRegisterPushCallback callback)
        {
            UnityEngine.Debug.Log("Kii: push registered with a local token");
            callback("local-push-token", null);
        }

        /// <summary>
        /// The last message that arrived, as the JSON object it came as, in this run or an
        /// earlier one; null when none ever did.
        /// </summary>
        public static string GetLastMessage()
        {
            string path = PathOf(LastMessageFile);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        void Update()
        {
            string path = PathOf(InboxFile);
            if (OnPushMessageReceived == null || !File.Exists(path))
            {
                return;
            }
            string text = File.ReadAllText(path);
            File.Delete(path);
            using (JsonDocument document = JsonDocument.Parse(text))
            {
                foreach (JsonElement item in document.RootElement.EnumerateArray())
                {
                    Dictionary<string, string> fields = new Dictionary<string, string>();
                    foreach (JsonProperty property in item.EnumerateObject())
                    {
                        fields[property.Name] = property.Value.ValueKind == JsonValueKind.String ? property.Value.GetString() : property.Value.GetRawText();
                    }
                    ReceivedMessage.MessageType type = (ReceivedMessage.MessageType)Enum.Parse(typeof(ReceivedMessage.MessageType), fields["type"]);
                    File.WriteAllText(PathOf(LastMessageFile), item.GetRawText());
                    UnityEngine.Debug.Log("Kii: push message " + type + " arrived");
                    OnPushMessageReceived(new ReceivedMessage(type, fields));
                }
            }
        }

        static string PathOf(string fileName)
        {
            return Path.Combine(UnityEngine.Application.persistentDataPath, fileName);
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
