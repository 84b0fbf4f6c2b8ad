// Stand-in for Kii Cloud storage (KiiCorp.Cloud.Storage): offline; users and bucket objects are kept in JSON files under Application.persistentDataPath, push installs and topic subscriptions are only logged, callbacks run synchronously.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace KiiCorp.Cloud.Storage
{
    public delegate void KiiUserCallback(KiiUser user, Exception exception);

    public delegate void KiiObjectCallback(KiiObject obj, Exception exception);

    public delegate void KiiQueryCallback(KiiQueryResult result, Exception exception);

    public delegate void KiiPushInstallationCallback(Exception exception);

    public delegate void KiiPushSubscriptionCallback(KiiTopic target, Exception exception);

    public static class Kii
    {
        static string appId;
        static string appKey;
        static Site appSite;

        public enum Site
        {
            US,
            JP,
            CN
        }

        /// <summary>
        /// Records the app's id, key and site. Nothing is contacted: the data stays in local
        /// files whatever the app is, and the other calls work before this one too.
        /// </summary>
        public static void Initialize(string appId, string appKey, Site site)
        {
            Kii.appId = appId;
            Kii.appKey = appKey;
            Kii.appSite = site;
            UnityEngine.Debug.Log("Kii: initialized for app " + appId + " (" + site + "), kept locally");
        }

        public static KiiTopic Topic(string name)
        {
            return new KiiTopic(name);
        }
    }

    /// <summary>
    /// An app-scope push topic, known by its name.
    /// </summary>
    public class KiiTopic
    {
        internal KiiTopic(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
    }

    /// <summary>
    /// A user of the local store. Registered users are kept in kii_users.json (name and a SHA-256
    /// of the password), so a later run can log in with them.
    /// </summary>
    public class KiiUser
    {
        internal const string UsersFile = "kii_users.json";

        readonly string name;

        KiiUser(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// The user of the last successful LogIn in this run; null before that.
        /// </summary>
        public static KiiUser CurrentUser { get; private set; }

        public static Builder BuilderWithName(string name)
        {
            return new Builder(name);
        }

        /// <summary>
        /// Checks the name and password against the registered users. On a match the user becomes
        /// CurrentUser and the callback gets it; otherwise the callback gets an exception and
        /// CurrentUser is left as it was.
        /// </summary>
        public static void LogIn(string userName, string password, KiiUserCallback callback)
        {
            string hash = Hash(password);
            foreach (Dictionary<string, object> record in KiiStore.Load(UsersFile))
            {
                if (KiiStore.SameValue(record["name"], userName) && KiiStore.SameValue(record["passwordHash"], hash))
                {
                    KiiUser user = new KiiUser(userName);
                    CurrentUser = user;
                    callback(user, null);
                    return;
                }
            }
            callback(null, new Exception("Kii: no registered user \"" + userName + "\" with that password"));
        }

        /// <summary>
        /// Adds this user with the given password to the registered users, at once. A name that is
        /// already registered is left as it was (its password is not changed) and only a line is
        /// logged; this never throws and never logs the user in.
        /// </summary>
        public void Register(string password)
        {
            List<Dictionary<string, object>> records = KiiStore.Load(UsersFile);
            foreach (Dictionary<string, object> record in records)
            {
                if (KiiStore.SameValue(record["name"], name))
                {
                    UnityEngine.Debug.Log("Kii: user \"" + name + "\" is already registered; left as it was");
                    return;
                }
            }
            Dictionary<string, object> added = new Dictionary<string, object>();
            added["name"] = name;
            added["passwordHash"] = Hash(password);
            records.Add(added);
            KiiStore.Save(UsersFile, records);
            UnityEngine.Debug.Log("Kii: registered user \"" + name + "\"");
        }

        public KiiPushSubscription PushSubscription
        {
            get { return new KiiPushSubscription(name); }
        }

        public static KiiPushInstallation PushInstallation()
        {
            return new KiiPushInstallation();
        }

        /// <summary>
        /// This user's bucket of that name; its objects are kept with the user's name as owner.
        /// </summary>
        public KiiBucket Bucket(string bucketName)
        {
            return new KiiBucket(name, bucketName);
        }

        public override string ToString()
        {
            return "KiiUser " + name;
        }

        static string Hash(string password)
        {
            byte[] bytes = SHA256.HashData(Encoding.UTF8.GetBytes(password ?? ""));
            return Convert.ToHexString(bytes);
        }

        public class Builder
        {
            readonly string name;

            internal Builder(string name)
            {
                this.name = name;
            }

            /// <summary>
            /// A user object of that name, not yet registered.
            /// </summary>
            public KiiUser Build()
            {
                return new KiiUser(name);
            }
        }
    }

    /// <summary>
    /// Installs the device for push to the logged-in user (KiiUser.CurrentUser); with nobody
    /// logged in the callback gets an exception. Nothing is kept: the install is only logged.
    /// </summary>
    public class KiiPushInstallation
    {
        internal KiiPushInstallation()
        {
        }

        public enum DeviceType
        {
            ANDROID
        }

        public void Install(string deviceToken, DeviceType deviceType, KiiPushInstallationCallback callback)
        {
            if (KiiUser.CurrentUser == null)
            {
                callback(new Exception("Kii: push install needs a logged-in user"));
                return;
            }
            UnityEngine.Debug.Log("Kii: push installed for " + KiiUser.CurrentUser + " (" + deviceType + ", token " + deviceToken + ")");
            callback(null);
        }
    }

    /// <summary>
    /// A user's topic subscriptions: a subscription is only logged, and no message is sent
    /// through it (messages come through KiiPushPlugin).
    /// </summary>
    public class KiiPushSubscription
    {
        readonly string user;

        internal KiiPushSubscription(string user)
        {
            this.user = user;
        }

        public void Subscribe(KiiTopic topic, KiiPushSubscriptionCallback callback)
        {
            UnityEngine.Debug.Log("Kii: user \"" + user + "\" subscribed to topic " + topic.Name);
            callback(topic, null);
        }
    }

    /// <summary>
    /// A user's bucket. Its objects are kept in kii_objects.json together with every other
    /// bucket's, each marked with its owner and bucket name.
    /// </summary>
    public class KiiBucket
    {
        internal const string ObjectsFile = "kii_objects.json";

        readonly string owner;
        readonly string name;

        internal KiiBucket(string owner, string name)
        {
            this.owner = owner;
            this.name = name;
        }

        public KiiObject NewKiiObject()
        {
            return new KiiObject(owner, name, null, new Dictionary<string, object>());
        }

        /// <summary>
        /// Answers, through the callback and before returning, the saved objects of this bucket
        /// that match the query, in the order they were first saved.
        /// </summary>
        public void Query(KiiQuery query, KiiQueryCallback callback)
        {
            List<KiiObject> found = new List<KiiObject>();
            foreach (Dictionary<string, object> record in KiiStore.Load(ObjectsFile))
            {
                if (!KiiStore.SameValue(record["owner"], owner) || !KiiStore.SameValue(record["bucket"], name))
                {
                    continue;
                }
                Dictionary<string, object> fields = (Dictionary<string, object>)record["fields"];
                if (query.Matches(fields))
                {
                    found.Add(new KiiObject(owner, name, (string)record["id"], fields));
                }
            }
            callback(new KiiQueryResult(found), null);
        }
    }

    /// <summary>
    /// An object of a bucket: named fields holding strings and numbers. Save writes it to the
    /// bucket's file, as a new object the first time and over the same one after that.
    /// </summary>
    public class KiiObject
    {
        readonly string owner;
        readonly string bucket;
        readonly Dictionary<string, object> fields;
        string id;

        internal KiiObject(string owner, string bucket, string id, Dictionary<string, object> fields)
        {
            this.owner = owner;
            this.bucket = bucket;
            this.id = id;
            this.fields = fields;
        }

        /// <summary>
        /// A field's value; null for a field that was never set.
        /// </summary>
        public object this[string key]
        {
            get
            {
                object value;
                fields.TryGetValue(key, out value);
                return value;
            }
            set
            {
                fields[key] = value;
            }
        }

        public void Save(KiiObjectCallback callback)
        {
            List<Dictionary<string, object>> records = KiiStore.Load(KiiBucket.ObjectsFile);
            Dictionary<string, object> record = null;
            if (id != null)
            {
                foreach (Dictionary<string, object> existing in records)
                {
                    if (KiiStore.SameValue(existing["id"], id))
                    {
                        record = existing;
                    }
                }
            }
            if (record == null)
            {
                if (id == null)
                {
                    id = Guid.NewGuid().ToString("N");
                }
                record = new Dictionary<string, object>();
                records.Add(record);
            }
            record["id"] = id;
            record["owner"] = owner;
            record["bucket"] = bucket;
            record["fields"] = fields;
            KiiStore.Save(KiiBucket.ObjectsFile, records);
            callback(this, null);
        }
    }

    public class KiiQuery
    {
        readonly KiiClause clause;

        public KiiQuery(KiiClause clause)
        {
            this.clause = clause;
        }

        internal bool Matches(Dictionary<string, object> fields)
        {
            return clause.Matches(fields);
        }
    }

    /// <summary>
    /// A condition on one field of an object.
    /// </summary>
    public class KiiClause
    {
        readonly string key;
        readonly object value;

        KiiClause(string key, object value)
        {
            this.key = key;
            this.value = value;
        }

        /// <summary>
        /// Objects whose field key holds value (the same JSON value: a string matches only a
        /// string, a number only an equal number). It takes the place of object.Equals(object,
        /// object) for calls made through KiiClause; no `new` is needed, as the parameters differ.
        /// </summary>
        public static KiiClause Equals(string key, object value)
        {
            return new KiiClause(key, value);
        }

        internal bool Matches(Dictionary<string, object> fields)
        {
            object held;
            return fields.TryGetValue(key, out held) && KiiStore.SameValue(held, value);
        }
    }

    /// <summary>
    /// The objects a query found.
    /// </summary>
    public class KiiQueryResult
    {
        readonly List<KiiObject> objects;

        internal KiiQueryResult(List<KiiObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public KiiObject this[int index]
        {
            get { return objects[index]; }
        }
    }
}
