// Stand-in for Learun.Cache.Base (Learun framework): ICache, the reads and writes on another named Redis host.
using System;

namespace Learun.Cache.Base
{
    public partial interface ICache
    {
        /// <summary>
        /// 写入指定主机（Web.config 中的 Redis 主机名）的缓存
        /// </summary>
        void HostWrite<T>(string hostName, string cacheKey, T value, TimeSpan timeSpan, long dbId = 0, bool isJson = false);

        /// <summary>
        /// 读取指定主机的缓存
        /// </summary>
        T HostRead<T>(string hostName, string cacheKey, long dbId = 0);
    }
}
