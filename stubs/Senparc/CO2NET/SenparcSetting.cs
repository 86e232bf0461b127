// Stand-in for Senparc.CO2NET (Senparc's WeChat SDK base library): SenparcSetting, the global settings read from Web.config.
using System.Configuration;

namespace Senparc.CO2NET
{
    /// <summary>
    /// CO2NET 全局设置
    /// </summary>
    public class SenparcSetting
    {
        /// <summary>
        /// 是否处于调试状态
        /// </summary>
        public bool IsDebug { get; set; }

        /// <summary>
        /// 默认缓存键的第一级命名空间
        /// </summary>
        public string DefaultCacheNamespace { get; set; }

        public SenparcSetting(bool isDebug = false)
        {
            IsDebug = isDebug;
        }

        /// <summary>
        /// 从 Web.config 的 appSettings 读取设置
        /// </summary>
        /// <param name="isDebug">是否调试</param>
        public static SenparcSetting BuildFromWebConfig(bool isDebug)
        {
            return new SenparcSetting(isDebug)
            {
                DefaultCacheNamespace = ConfigurationManager.AppSettings["DefaultCacheNamespace"] ?? "DefaultCache"
            };
        }
    }
}
