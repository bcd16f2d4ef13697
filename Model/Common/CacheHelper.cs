using System;
using System.Collections.Generic;

namespace Model.Common
{
    /// <summary>
    /// A process-wide cache of lists read from the server: each entry is kept for the minutes
    /// given when it was added, then it counts as absent until it is added again.
    /// </summary>
    public static class CacheHelper
    {
        private static readonly object _lock = new object();
        private static readonly Dictionary<casheEnum, KeyValuePair<DateTime, object>> _entries = new Dictionary<casheEnum, KeyValuePair<DateTime, object>>();

        /// <summary>
        /// Whether key holds an entry that has not expired.
        /// </summary>
        public static bool IsContains(casheEnum key)
        {
            lock (_lock)
            {
                KeyValuePair<DateTime, object> entry;
                if (!_entries.TryGetValue(key, out entry))
                {
                    return false;
                }
                if (DateTime.Now >= entry.Key)
                {
                    _entries.Remove(key);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Stores value under key for minutes minutes (0 or less: not kept), replacing what was there.
        /// </summary>
        public static void Add(casheEnum key, object value, int minutes)
        {
            lock (_lock)
            {
                _entries[key] = new KeyValuePair<DateTime, object>(DateTime.Now.AddMinutes(minutes), value);
            }
        }

        /// <summary>
        /// The value under key, or default(T) when there is none, it has expired or it is not a T.
        /// </summary>
        public static T Get<T>(casheEnum key)
        {
            lock (_lock)
            {
                if (!IsContains(key))
                {
                    return default(T);
                }
                object value = _entries[key].Value;
                return value is T ? (T)value : default(T);
            }
        }
    }
}
