// Stand-in for Learun.Cache.Redis (Learun framework): RedLockCache, Redis string values and a named lock, here over the one in-process store.
using System;
using System.Collections.Concurrent;

namespace Learun.Cache.Redis
{
    /// <summary>
    /// Redis分布式锁
    /// </summary>
    public static class RedLockCache
    {
        private static readonly ConcurrentDictionary<string, object> locks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Redis库
        /// </summary>
        public static readonly RedisDatabase _db = new RedisDatabase();

        /// <summary>
        /// 在锁内执行，返回（是否取得锁，执行结果）
        /// </summary>
        /// <param name="lockKey">锁键</param>
        /// <param name="func">执行内容</param>
        /// <param name="expirySeconds">锁过期秒数</param>
        /// <param name="waitSeconds">等待秒数</param>
        /// <param name="retryMilliseconds">重试间隔毫秒</param>
        public static Tuple<bool, T> GetRedisLock<T>(string lockKey, Func<T> func, int expirySeconds, int waitSeconds, int retryMilliseconds)
        {
            object gate = locks.GetOrAdd(lockKey, k => new object());
            lock (gate)
            {
                return Tuple.Create(true, func());
            }
        }
    }

    /// <summary>
    /// Redis字符串值
    /// </summary>
    public class RedisDatabase
    {
        private readonly CacheByRedis cache = new CacheByRedis();

        /// <summary>
        /// 读取字符串值
        /// </summary>
        public string StringGet(string key)
        {
            return cache.GetCache<string>(key);
        }

        /// <summary>
        /// 写入字符串值
        /// </summary>
        public bool StringSet(string key, string value, TimeSpan? expiry = null)
        {
            if (expiry.HasValue)
                cache.WriteCache(value, key, DateTime.Now.Add(expiry.Value));
            else
                cache.WriteCache(value, key);
            return true;
        }
    }
}
