// Stand-in for Learun.Util (Learun framework): Net, the caller's network details.
using System;
using System.Web;

namespace Learun.Util
{
    /// <summary>
    /// 网络操作
    /// </summary>
    public class Net
    {
        /// <summary>
        /// 客户端 IP（无请求时为空）
        /// </summary>
        public static string Ip
        {
            get
            {
                var context = HttpContext.Current;
                if (context == null)
                    return string.Empty;
                var forwarded = context.Request.Headers["X-Forwarded-For"];
                if (!string.IsNullOrEmpty(forwarded))
                    return forwarded.Split(',')[0].Trim();
                return context.Request.UserHostAddress ?? string.Empty;
            }
        }

        /// <summary>
        /// 主机名（有请求时为客户端主机，否则为本机名）
        /// </summary>
        public static string Host
        {
            get
            {
                var context = HttpContext.Current;
                if (context == null)
                    return Environment.MachineName;
                return context.Request.UserHostName ?? string.Empty;
            }
        }

        /// <summary>
        /// 浏览器（请求的 User-Agent，无请求时为空）
        /// </summary>
        public static string Browser
        {
            get
            {
                var context = HttpContext.Current;
                if (context == null)
                    return string.Empty;
                return context.Request.UserAgent ?? string.Empty;
            }
        }
    }
}
