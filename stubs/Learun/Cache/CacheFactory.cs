// Stand-in for Learun.Cache.Factory (Learun framework): CacheFactory, every cache over the one in-process store.
using Learun.Cache.Base;
using Learun.Cache.Redis;

namespace Learun.Cache.Factory
{
    /// <summary>
    /// 缓存工厂类
    /// </summary>
    public class CacheFactory
    {
        /// <summary>
        /// 定义通用的Repository（Learun 的 ICache，亦可作 IStackCache 使用）
        /// </summary>
        public static CacheByRedis CaChe()
        {
            return new CacheByRedis();
        }

        /// <summary>
        /// 业务缓存
        /// </summary>
        public static IStackCache StackCaChe()
        {
            return new CacheByRedis();
        }

        /// <summary>
        /// 站点缓存
        /// </summary>
        public static IStackCache WebCache()
        {
            return new CacheByRedis();
        }
    }
}
