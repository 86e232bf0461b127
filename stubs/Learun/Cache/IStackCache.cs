// Stand-in for Learun.Cache.Base (Learun framework, the product's StackExchange.Redis cache): IStackCache.
using System;

namespace Learun.Cache.Base
{
    /// <summary>
    /// 缓存接口（值以 Json 文本保存）
    /// </summary>
    public interface IStackCache
    {
        /// <summary>
        /// 读取缓存，不存在或已过期时为 default(T)
        /// </summary>
        /// <param name="cacheKey">键</param>
        T GetCache<T>(string cacheKey);

        /// <summary>
        /// 写入缓存（不过期）
        /// </summary>
        /// <param name="value">对象数据</param>
        /// <param name="cacheKey">键</param>
        void WriteCache<T>(T value, string cacheKey);

        /// <summary>
        /// 写入缓存
        /// </summary>
        /// <param name="value">对象数据</param>
        /// <param name="cacheKey">键</param>
        /// <param name="expireTime">到期时间</param>
        void WriteCache<T>(T value, string cacheKey, DateTime expireTime);

        /// <summary>
        /// 写入不过期的缓存
        /// </summary>
        /// <param name="value">对象数据</param>
        /// <param name="cacheKey">键</param>
        void WriteCacheNoTime<T>(T value, string cacheKey);

        /// <summary>
        /// 移除指定数据缓存
        /// </summary>
        /// <param name="cacheKey">键</param>
        void RemoveCache(string cacheKey);
    }
}
