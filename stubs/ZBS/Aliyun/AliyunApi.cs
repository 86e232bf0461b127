// Stand-in for ZBS.Aliyun (the company's Aliyun library): AliyunApi, the text moderation call. No text leaves the
// machine: a text is refused when it holds one of the words listed in the SensitiveWords setting (comma separated).
using Learun.Util;
using System.Linq;

namespace ZBS.Aliyun
{
    /// <summary>
    /// 阿里云接口
    /// </summary>
    public static class AliyunApi
    {
        /// <summary>
        /// 文本内容检测
        /// </summary>
        /// <param name="context">检测内容</param>
        /// <returns>true 内容正常，false 含敏感词</returns>
        public static bool IsContains(string context)
        {
            if (context.IsEmpty())
            {
                return true;
            }
            string words = Config.GetValue("SensitiveWords") ?? "";
            return !words.Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).Any(t => context.Contains(t));
        }
    }
}
