// Stand-in for Learun.Cache.Redis (Learun framework, StackExchange.Redis with RedLock): RedLockCache,
// here string values in the in-process cache and a process-wide lock.
using System;
using System.Collections.Concurrent;
using System.Threading;
using Learun.Cache.Base;
using Learun.Cache.Factory;

namespace Learun.Cache.Redis
{
    /// <summary>
    /// Redis 分布式锁
    /// </summary>
    public static class RedLockCache
    {
        /// <summary>
        /// Redis 库（字符串读写）
        /// </summary>
        public static readonly RedisStringDb _db = new RedisStringDb();

        private static readonly ConcurrentDictionary<string, object> locks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// 在锁内执行，返回（是否取得锁，结果）
        /// </summary>
        /// <param name="lockKey">锁名</param>
        /// <param name="func">执行的方法</param>
        /// <param name="expirySeconds">锁过期秒数</param>
        /// <param name="waitSeconds">等待秒数</param>
        /// <param name="retryMilliseconds">重试间隔毫秒</param>
        public static Tuple<bool, T> GetRedisLock<T>(string lockKey, Func<T> func, int expirySeconds, int waitSeconds, int retryMilliseconds)
        {
            object gate = locks.GetOrAdd(lockKey, k => new object());
            if (!Monitor.TryEnter(gate, TimeSpan.FromSeconds(waitSeconds)))
            {
                return Tuple.Create(false, default(T));
            }
            try
            {
                return Tuple.Create(true, func());
            }
            finally
            {
                Monitor.Exit(gate);
            }
        }
    }

    /// <summary>
    /// Redis 字符串读写
    /// </summary>
    public class RedisStringDb
    {
        private readonly IStackCache cache = CacheFactory.StackCaChe();

        /// <summary>
        /// 读
        /// </summary>
        public string StringGet(string key)
        {
            return cache.GetCache<string>(key);
        }

        /// <summary>
        /// 写，带过期时长
        /// </summary>
        public bool StringSet(string key, string value, TimeSpan? expiry = null)
        {
            if (expiry.HasValue)
            {
                cache.WriteCache(value, key, DateTime.Now.Add(expiry.Value));
            }
            else
            {
                cache.WriteCache(value, key);
            }
            return true;
        }
    }
}
