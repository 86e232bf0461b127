// Stand-in for Learun.Cache.Redis (Learun framework): CacheByRedis, the named hosts. Each host is kept as its own set of
// keys (prefixed by the host name) in the same in-process store.
using System;

namespace Learun.Cache.Redis
{
    public partial class CacheByRedis
    {
        /// <summary>
        /// 写入指定主机的缓存
        /// </summary>
        public void HostWrite<T>(string hostName, string cacheKey, T value, TimeSpan timeSpan, int retryTimes = 0, bool isAsync = false)
        {
            Write(hostName + ":" + cacheKey, value, timeSpan);
        }

        /// <summary>
        /// 读取指定主机的缓存
        /// </summary>
        public T HostRead<T>(string hostName, string cacheKey)
        {
            return Read<T>(hostName + ":" + cacheKey);
        }
    }
}
