/*
 * Keeps values in an in-process dictionary keyed by string, each stamped with its store time and
 * lifetime. Reads check age lazily and evict an expired entry on the spot, so nothing is removed
 * until it is looked up.
 */
using System;
using System.Collections.Generic;
using IxvoRa.Class;
using LorroLin;

namespace Assets.Scripts.Common
{
    public class MemoryCache : Singleton<MemoryCache>
    {

        private readonly Dictionary<string, CacheItem> cache = new Dictionary<string, CacheItem>();

        public MemoryCache()
        {
            ExpireTimeSpan = TimeSpan.FromMinutes(10);
        }

        public TimeSpan ExpireTimeSpan { get; set; }

        public bool TryGetValue<T>(string key, out T value)
        {
            CacheItem item = null;
            if (cache.TryGetValue(key, out item))
            {
                // The comparison is strictly greater, so an entry with a 10-minute lifetime is
                // still returned at exactly 10 minutes.
                if ((DateTime.Now - item.CreatedTime) > item.ExpireTimeSpan)
                {
                    MGPLogger.LogInfo(string.Format("The cache '{0}' expired, will drop it and return null", key));
                    cache.Remove(key);
                    value = default(T);
                    return false;
                }
                MGPLogger.LogInfo(string.Format("Get the value from cache, Key={0}, will expire at {1}", key, item.CreatedTime.Add(item.ExpireTimeSpan)));
                // Throws InvalidCastException if T does not match the stored value's type.
                value = (T)item.Value;
                return true;
            }
            value = default(T);
            return false;
        }

        public T AddValue<T>(string key, T value, int expireSeconds = 0)
        {
            CacheItem item = null;
            if (!cache.TryGetValue(key, out item))
            {
                item = new CacheItem();
                cache.Add(key, item);
            }
            // Re-adding an existing key reuses its item and restarts its clock.
            item.CreatedTime = DateTime.Now;
            item.Value = value;
            // Zero falls back to the ExpireTimeSpan property as it is now, which is 10 minutes
            // unless changed; for example, 30 gives 30 seconds.
            item.ExpireTimeSpan = expireSeconds == 0 ? ExpireTimeSpan : TimeSpan.FromSeconds(expireSeconds);
            return value;
        }

        private class CacheItem
        {
            public DateTime CreatedTime { get; set; }

            public TimeSpan ExpireTimeSpan { get; set; }

            public object Value { get; set; }

        }
    }
}
