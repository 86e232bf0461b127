// Stand-in for Learun.Cache.Base (Learun framework): ICache, the reads and writes on another named Redis host.
using System;

namespace Learun.Cache.Base
{
    public partial interface ICache
    {
        /// <summary>
        /// 写入指定主机（Web.config 中的 Redis 主机名）的缓存（写入重试次数与是否异步只对 Redis 服务器有意义）
        /// </summary>
        void HostWrite<T>(string hostName, string cacheKey, T value, TimeSpan timeSpan, int retryTimes = 0, bool isAsync = false);

        /// <summary>
        /// 读取指定主机的缓存
        /// </summary>
        T HostRead<T>(string hostName, string cacheKey);
    }
}
