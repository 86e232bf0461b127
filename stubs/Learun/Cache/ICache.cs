// Stand-in for Learun.Cache.Base (Learun framework): ICache, Learun's cache interface over Redis databases.
using System;

namespace Learun.Cache.Base
{
    /// <summary>
    /// 定义缓存接口
    /// </summary>
    public partial interface ICache
    {
        /// <summary>
        /// 读取缓存，不存在或已过期时为 default(T)
        /// </summary>
        /// <param name="cacheKey">键</param>
        /// <param name="dbId">库</param>
        T Read<T>(string cacheKey, long dbId = 0);

        /// <summary>
        /// 写入缓存（不过期）
        /// </summary>
        /// <param name="cacheKey">键</param>
        /// <param name="value">对象数据</param>
        /// <param name="dbId">库</param>
        void Write<T>(string cacheKey, T value, long dbId = 0);

        /// <summary>
        /// 写入缓存
        /// </summary>
        /// <param name="cacheKey">键</param>
        /// <param name="value">对象数据</param>
        /// <param name="expireTime">到期时间</param>
        /// <param name="dbId">库</param>
        void Write<T>(string cacheKey, T value, DateTime expireTime, long dbId = 0);

        /// <summary>
        /// 写入缓存
        /// </summary>
        /// <param name="cacheKey">键</param>
        /// <param name="value">对象数据</param>
        /// <param name="timeSpan">缓存时长</param>
        /// <param name="dbId">库</param>
        void Write<T>(string cacheKey, T value, TimeSpan timeSpan, long dbId = 0);

        /// <summary>
        /// 移除指定数据缓存
        /// </summary>
        /// <param name="cacheKey">键</param>
        /// <param name="dbId">库</param>
        void Remove(string cacheKey, long dbId = 0);

        /// <summary>
        /// 移除库中全部缓存
        /// </summary>
        /// <param name="dbId">库</param>
        void RemoveAll(long dbId = 0);
    }
}
