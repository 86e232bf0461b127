// Stand-in for Learun.Cache.Base (Learun framework): the Read form of IStackCache.GetCache.
namespace Learun.Cache.Base
{
    /// <summary>
    /// 缓存读取
    /// </summary>
    public static class StackCacheExtensions
    {
        /// <summary>
        /// 读取缓存
        /// </summary>
        public static T Read<T>(this IStackCache cache, string cacheKey)
        {
            return cache.GetCache<T>(cacheKey);
        }
    }
}
