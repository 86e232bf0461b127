// Stand-in for Senparc.Weixin (Senparc's WeChat SDK): WeixinRegister, the WeChat registration; it keeps the settings.
using Senparc.CO2NET;
using Senparc.CO2NET.RegisterServices;
using Senparc.Weixin.Entities;

namespace Senparc.Weixin
{
    /// <summary>
    /// 微信注册
    /// </summary>
    public static class WeixinRegister
    {
        /// <summary>
        /// 已注册的微信设置
        /// </summary>
        public static SenparcWeixinSetting SenparcWeixinSetting { get; private set; }

        /// <summary>
        /// 注册微信设置
        /// </summary>
        /// <param name="registerService">注册服务</param>
        /// <param name="senparcWeixinSetting">微信设置</param>
        /// <param name="senparcSetting">全局设置</param>
        public static IRegisterService UseSenparcWeixin(this IRegisterService registerService, SenparcWeixinSetting senparcWeixinSetting, SenparcSetting senparcSetting = null)
        {
            SenparcWeixinSetting = senparcWeixinSetting;
            return registerService;
        }
    }
}
