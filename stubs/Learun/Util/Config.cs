// Stand-in for Learun.Util (Learun framework): Config, the reader of the site's Web.config appSettings.
using System.Configuration;

namespace Learun.Util
{
    /// <summary>
    /// 配置文件读取
    /// </summary>
    public class Config
    {
        /// <summary>
        /// 根据Key取Value值（Web.config 的 appSettings），不存在时为 null
        /// </summary>
        /// <param name="key">键</param>
        public static string GetValue(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }
    }
}
