// Stand-in for Learun.Util (Learun framework): Extensions, the string to \u escape conversion.
using System.Text;

namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 字符串转Unicode（非ASCII字符转为\uXXXX）
        /// </summary>
        public static string StringToUnicode(this string source)
        {
            if (source == null)
                return null;
            var sb = new StringBuilder();
            foreach (char c in source)
            {
                if (c > 127)
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
