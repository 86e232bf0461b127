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
        /// 运行中的端口（程序启动时填写）：值中的 {Port} 换成它，本机服务的地址随端口而定
        /// </summary>
        public static string RunningPort { get; set; }

        /// <summary>
        /// 根据Key取Value值（Web.config 的 appSettings），不存在时为 null
        /// </summary>
        /// <param name="key">键</param>
        public static string GetValue(string key)
        {
            string value = ConfigurationManager.AppSettings[key];
            return value == null || RunningPort == null ? value : value.Replace("{Port}", RunningPort);
        }
    }
}
