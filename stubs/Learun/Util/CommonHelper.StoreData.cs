// Stand-in for Learun.Util (Learun framework): CommonHelper, text joining.

namespace Learun.Util
{
    /// <summary>
    /// 常用帮助
    /// </summary>
    public static partial class CommonHelper
    {
        /// <summary>
        /// 两段都有内容时拼接，否则为 null
        /// </summary>
        public static string SplicingLastChar(this object first, object last)
        {
            string a = first?.ToString();
            string b = last?.ToString();
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return null;
            }
            return a + b;
        }
    }
}
