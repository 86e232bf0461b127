// Stand-in for ZBS.Aliyun (Aliyun content moderation): AliyunApi.IsContains checks a text against the
// sensitive words listed in Web.config (appSettings "SensitiveWords", comma separated).
using System.Configuration;
using System.Linq;

namespace ZBS.Aliyun
{
    /// <summary>
    /// 阿里云接口
    /// </summary>
    public static class AliyunApi
    {
        /// <summary>
        /// 内容检测：不含敏感词时为 true
        /// </summary>
        public static bool IsContains(string text)
        {
            if (string.IsNullOrEmpty(text))
                return true;
            string words = ConfigurationManager.AppSettings["SensitiveWords"] ?? "";
            return !words.Split(',').Where(t => t.Trim().Length > 0).Any(t => text.Contains(t.Trim()));
        }
    }
}
