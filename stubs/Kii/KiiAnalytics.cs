// Stand-in for Kii Cloud analytics (KiiCorp.Cloud.Analytics): offline; uploaded events are kept in kii_analytics.json under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using KiiCorp.Cloud.Storage;

namespace KiiCorp.Cloud.Analytics
{
    public static class KiiAnalytics
    {
        const string EventsFile = "kii_analytics.json";

        static string appId;
        static string deviceId;

        public enum Site
        {
            US,
            JP,
            CN
        }

        /// <summary>
        /// Records the app and the device that uploaded events are tagged with.
        /// </summary>
        public static void Initialize(string appId, string appKey, Site site, string deviceId)
        {
            KiiAnalytics.appId = appId;
            KiiAnalytics.deviceId = deviceId;
            UnityEngine.Debug.Log("KiiAnalytics: initialized for app " + appId + " (" + site + "), device " + deviceId + ", kept locally");
        }

        public static KiiEvent NewEvent(string type)
        {
            return new KiiEvent(type);
        }

        /// <summary>
        /// Appends the events, each with its type, the app id, the device id, the upload time and
        /// its fields, to the events file. Throws InvalidOperationException before Initialize,
        /// since there is no device to tag the events with.
        /// </summary>
        public static void Upload(params KiiEvent[] events)
        {
            if (appId == null)
            {
                throw new InvalidOperationException("KiiAnalytics.Upload before KiiAnalytics.Initialize");
            }
            List<Dictionary<string, object>> records = KiiStore.Load(EventsFile);
            string uploadedAt = DateTime.UtcNow.ToString("o");
            foreach (KiiEvent e in events)
            {
                Dictionary<string, object> record = new Dictionary<string, object>();
                record["type"] = e.Type;
                record["appId"] = appId;
                record["deviceId"] = deviceId;
                record["uploadedAt"] = uploadedAt;
                record["fields"] = e.Fields;
                records.Add(record);
            }
            KiiStore.Save(EventsFile, records);
        }
    }

    /// <summary>
    /// One analytics event: a type and named fields holding strings and numbers.
    /// </summary>
    public class KiiEvent
    {
        internal KiiEvent(string type)
        {
            Type = type;
            Fields = new Dictionary<string, object>();
        }

        internal string Type { get; private set; }

        internal Dictionary<string, object> Fields { get; private set; }

        public object this[string key]
        {
            set { Fields[key] = value; }
        }
    }
}
