// Stand-in for Learun.Cache.Redis (Learun framework, over a Redis server): CacheByRedis, here one in-process
// store; values are kept as Json text with their expiry, as in Redis, so a value written as one type reads
// back as another type with the same field names.
using System;
using System.Collections.Concurrent;
using Learun.Cache.Base;
using Newtonsoft.Json;

namespace Learun.Cache.Redis
{
    /// <summary>
    /// 缓存操作（进程内，按库保存 Json 文本与到期时间）
    /// </summary>
    public partial class CacheByRedis : ICache, IStackCache
    {
        /// <summary>
        /// 一条缓存：Json 文本与到期时间（null 为不过期）
        /// </summary>
        private class CacheItem
        {
            public string Value;
            public DateTime? ExpireTime;
        }

        /// <summary>
        /// Each database number gets a dictionary held in static fields of this process. Unlike a
        /// Redis server, entries are therefore seen only inside one process and are gone when it
        /// exits.
        /// </summary>
        private static readonly ConcurrentDictionary<long, ConcurrentDictionary<string, CacheItem>> databases =
            new ConcurrentDictionary<long, ConcurrentDictionary<string, CacheItem>>();

        private static ConcurrentDictionary<string, CacheItem> Db(long dbId)
        {
            return databases.GetOrAdd(dbId, id => new ConcurrentDictionary<string, CacheItem>());
        }

        private static void Set<T>(string cacheKey, T value, DateTime? expireTime, long dbId)
        {
            if (value == null)
            {
                CacheItem removed;
                Db(dbId).TryRemove(cacheKey, out removed);
                return;
            }
            string text = value is string ? value as string : JsonConvert.SerializeObject(value, Formatting.None);
            Db(dbId)[cacheKey] = new CacheItem { Value = text, ExpireTime = expireTime };
        }

        private static T Get<T>(string cacheKey, long dbId)
        {
            if (cacheKey == null)
                return default(T);
            var db = Db(dbId);
            CacheItem item;
            if (!db.TryGetValue(cacheKey, out item) && !TryReadShared(cacheKey, dbId, out item))
                return default(T);
            // An entry past its expiry is dropped only when this read reaches it. A Redis server
            // expires keys by itself, so here a stale entry stays in memory until it is read.
            if (item.ExpireTime.HasValue && item.ExpireTime.Value <= DateTime.Now)
            {
                CacheItem removed;
                db.TryRemove(cacheKey, out removed);
                return default(T);
            }
            if (typeof(T) == typeof(string))
                return (T)(object)item.Value;
            return JsonConvert.DeserializeObject<T>(item.Value, readSettings);
        }

        /// <summary>
        /// 按另一类型读取时，同名而类型不同的字段不取（如登录写入秒数 ExpireTime，按时间读取）
        /// </summary>
        private static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings
        {
            Error = (sender, args) =>
            {
                if (args.CurrentObject != null && args.ErrorContext.Member != null && args.ErrorContext.Error is JsonException)
                {
                    args.ErrorContext.Handled = true;
                }
            }
        };

        #region IStackCache
        public T GetCache<T>(string cacheKey)
        {
            return Get<T>(cacheKey, 0);
        }

        public void WriteCache<T>(T value, string cacheKey)
        {
            Set(cacheKey, value, null, 0);
        }

        public void WriteCache<T>(T value, string cacheKey, DateTime expireTime)
        {
            Set(cacheKey, value, expireTime, 0);
        }

        public void WriteCacheNoTime<T>(T value, string cacheKey)
        {
            Set(cacheKey, value, null, 0);
        }

        public void RemoveCache(string cacheKey)
        {
            Remove(cacheKey, 0);
        }
        #endregion

        #region ICache
        public T Read<T>(string cacheKey, long dbId = 0)
        {
            return Get<T>(cacheKey, dbId);
        }

        public void Write<T>(string cacheKey, T value, long dbId = 0)
        {
            Set(cacheKey, value, null, dbId);
        }

        public void Write<T>(string cacheKey, T value, DateTime expireTime, long dbId = 0)
        {
            Set(cacheKey, value, expireTime, dbId);
        }

        public void Write<T>(string cacheKey, T value, TimeSpan timeSpan, long dbId = 0)
        {
            Set(cacheKey, value, DateTime.Now.Add(timeSpan), dbId);
        }

        public void Remove(string cacheKey, long dbId = 0)
        {
            if (cacheKey == null)
                return;
            CacheItem removed;
            Db(dbId).TryRemove(cacheKey, out removed);
        }

        public void RemoveAll(long dbId = 0)
        {
            Db(dbId).Clear();
        }
        #endregion
    }
}
