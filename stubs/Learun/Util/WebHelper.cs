// Stand-in for Learun.Util (Learun framework): WebHelper, the HTML text helpers.
using System.Net;

namespace Learun.Util
{
    /// <summary>
    /// Web操作
    /// </summary>
    public static partial class WebHelper
    {
        /// <summary>
        /// HTML解码
        /// </summary>
        public static string HtmlDecode(string str)
        {
            return str == null ? null : WebUtility.HtmlDecode(str);
        }
    }
}
