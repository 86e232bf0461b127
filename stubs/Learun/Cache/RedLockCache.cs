// Stand-in for Learun.Cache.Redis (Learun framework): RedLockCache, Redis string values and a distributed lock, kept in process.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Learun.Cache.Redis
{
    /// <summary>
    /// Redis 分布式锁与字符串值
    /// </summary>
    public static class RedLockCache
    {
        /// <summary>
        /// 字符串值
        /// </summary>
        public static readonly RedisStrings _db = new RedisStrings();

        private static readonly ConcurrentDictionary<string, object> locks = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// 在锁内执行：得到锁时返回 (true, 结果)，等待 waitSeconds 秒仍得不到锁时返回 (false, 默认值)
        /// </summary>
        public static Tuple<bool, T> GetRedisLock<T>(string lockKey, Func<T> func, int expirySeconds, int waitSeconds, int retryMilliseconds)
        {
            var gate = locks.GetOrAdd(lockKey, k => new object());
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

        /// <summary>
        /// Redis 字符串值
        /// </summary>
        public class RedisStrings
        {
            private readonly ConcurrentDictionary<string, Tuple<string, DateTime>> values = new ConcurrentDictionary<string, Tuple<string, DateTime>>();

            /// <summary>
            /// 读取（过期或不存在为 null）
            /// </summary>
            public string StringGet(string key)
            {
                Tuple<string, DateTime> value;
                if (values.TryGetValue(key, out value) && value.Item2 > DateTime.Now)
                {
                    return value.Item1;
                }
                return null;
            }

            /// <summary>
            /// 写入
            /// </summary>
            public bool StringSet(string key, string value, TimeSpan? expiry = null)
            {
                values[key] = Tuple.Create(value, expiry.HasValue ? DateTime.Now.Add(expiry.Value) : DateTime.MaxValue);
                return true;
            }
        }
    }
}
