/*
 * Holds two public static caches from CacheFactory, created once and shared by every
 * ActivityService instance.
 */
using Learun.Cache.Base;
using Learun.Cache.Factory;

namespace TALBEREN.Application.ToolWcfService
{
    public partial class ActivityService : IActivityService
    {
        public static IStackCache redisCache = CacheFactory.StackCaChe();
        public static IStackCache webCache = CacheFactory.WebCache();
    }
}
