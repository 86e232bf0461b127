// Stand-in for Senparc.Weixin.Entities (Senparc's WeChat SDK): SenparcWeixinSetting, the WeChat accounts read from Web.config.
using System.Configuration;

namespace Senparc.Weixin.Entities
{
    /// <summary>
    /// 微信设置（公众号、小程序、微信支付）
    /// </summary>
    public class SenparcWeixinSetting
    {
        public bool IsDebug { get; set; }

        #region 公众号
        public string Token { get; set; }
        public string EncodingAESKey { get; set; }
        public string WeixinAppId { get; set; }
        public string WeixinAppSecret { get; set; }
        #endregion

        #region 小程序
        public string WxOpenAppId { get; set; }
        public string WxOpenAppSecret { get; set; }
        public string WxOpenToken { get; set; }
        public string WxOpenEncodingAESKey { get; set; }
        #endregion

        #region 微信支付 V3
        public string TenPayV3_MchId { get; set; }
        public string TenPayV3_Key { get; set; }
        public string TenPayV3_AppId { get; set; }
        public string TenPayV3_AppSecret { get; set; }
        public string TenPayV3_TenpayNotify { get; set; }
        #endregion

        public SenparcWeixinSetting(bool isDebug = false)
        {
            IsDebug = isDebug;
        }

        /// <summary>
        /// 从 Web.config 的 appSettings 读取设置
        /// </summary>
        /// <param name="isDebug">是否调试</param>
        public static SenparcWeixinSetting BuildFromWebConfig(bool isDebug)
        {
            var settings = ConfigurationManager.AppSettings;
            // Only these thirteen appSettings keys are read here, and an absent key leaves its
            // property null; the Senparc class also fills further account settings from
            // Web.config, such as the Work WeChat ones.
            return new SenparcWeixinSetting(isDebug)
            {
                Token = settings["WeixinToken"],
                EncodingAESKey = settings["WeixinEncodingAESKey"],
                WeixinAppId = settings["WeixinAppId"],
                WeixinAppSecret = settings["WeixinAppSecret"],
                WxOpenAppId = settings["WxOpenAppId"],
                WxOpenAppSecret = settings["WxOpenAppSecret"],
                WxOpenToken = settings["WxOpenToken"],
                WxOpenEncodingAESKey = settings["WxOpenEncodingAESKey"],
                TenPayV3_MchId = settings["TenPayV3_MchId"],
                TenPayV3_Key = settings["TenPayV3_Key"],
                TenPayV3_AppId = settings["TenPayV3_AppId"],
                TenPayV3_AppSecret = settings["TenPayV3_AppSecret"],
                TenPayV3_TenpayNotify = settings["TenPayV3_TenpayNotify"]
            };
        }
    }
}
