// Stand-in for Senparc.CO2NET (Senparc's WeChat SDK base library): Register, the global registration; it keeps the settings.
using Senparc.CO2NET.RegisterServices;

namespace Senparc.CO2NET
{
    /// <summary>
    /// CO2NET 注册
    /// </summary>
    public static class Register
    {
        /// <summary>
        /// 已注册的全局设置
        /// </summary>
        public static SenparcSetting SenparcSetting { get; private set; }

        /// <summary>
        /// 开始 Senparc.CO2NET 全局注册
        /// </summary>
        /// <param name="registerService">注册服务</param>
        /// <param name="autoScanExtensionCacheStrategies">是否扫描扩展缓存</param>
        public static IRegisterService UseSenparcGlobal(IRegisterService registerService, bool autoScanExtensionCacheStrategies = false)
        {
            SenparcSetting = registerService.SenparcSetting;
            return registerService;
        }
    }
}
