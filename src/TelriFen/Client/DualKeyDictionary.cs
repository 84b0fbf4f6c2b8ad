/*
 * Two-level map from a pair of keys to a value: an outer Dictionary keyed by T1 holds inner
 * dictionaries keyed by T2. Add creates the inner dictionary the first time a key1 is used. The
 * lookup, removal and containment helpers first find that inner dictionary through the inherited
 * single-key TryGetValue.
 */
#define LOG_TRACE
#define ASSERT_ON

using System.Collections.Generic;

namespace TelriFen.Client
{
    public class DualKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>>
    {
        public DualKeyDictionary()
            : base()
        {
        }

        /// <summary>
        /// Returns false and changes nothing when the pair already exists, where Dictionary.Add
        /// would throw; e.g. Add(a,b,1) then Add(a,b,2) keeps 1.
        /// </summary>
        public bool Add(T1 key1, T2 key2, T3 val)
        {
            Dictionary<T2, T3> dic2;

            if (TryGetValue(key1, out dic2))
            {
                if (dic2.ContainsKey(key2))
                    return false;

                dic2.Add(key2, val);
            }
            else
            {
                Dictionary<T2, T3> temp = new Dictionary<T2, T3>();
                temp.Add(key2, val);
                Add(key1, temp);
            }

            return true;
        }

        public bool TryGetValue(T1 key1, T2 key2, out T3 val)
        {
            Dictionary<T2, T3> dic2;
            if (TryGetValue(key1, out dic2) && dic2.TryGetValue(key2, out val))
                return true;

            val = default(T3);
            return false;
        }

        public bool Remove(T1 key1, T2 key2)
        {
            Dictionary<T2, T3> dic2;

            // Removing the last key2 leaves an empty inner dictionary under key1, so the
            // single-key ContainsKey(key1) still returns true.
            if (TryGetValue(key1, out dic2) && dic2.Remove(key2))
                return true;

            return false;
        }

        public new void Clear()
        {
            Dictionary<T2, T3> dic2;
            foreach (T1 key1 in Keys)
            {
                if (TryGetValue(key1, out dic2))
                {
                    dic2.Clear();
                }
            }

            base.Clear();
        }

        public bool ContainsKey(T1 key1, T2 key2)
        {
            Dictionary<T2, T3> dic2;
            T3 val;

            if (TryGetValue(key1, out dic2) && dic2.TryGetValue(key2, out val))
                return true;

            return false;
        }
    }
}
