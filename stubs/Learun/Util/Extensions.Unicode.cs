// Stand-in for Learun.Util (Learun framework): Extensions, the string-to-unicode escape.
using System.Text;

namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 非 ASCII 字符转为 \uXXXX
        /// </summary>
        public static string StringToUnicode(this string value)
        {
            if (value == null)
            {
                return null;
            }
            var sb = new StringBuilder();
            foreach (char c in value)
            {
                if (c > 127)
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
