using Learun.Util;

namespace TALBEREN.Application.ToolService
{
    /// <summary>
    /// 智慧门店配置
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// 读取智慧门店配置项（Web.config appSettings，键为 WisdomStore:配置键）
        /// </summary>
        public static string GetWisdomStoreValue(string key)
        {
            return Config.GetValue("WisdomStore:" + key);
        }
    }
}
