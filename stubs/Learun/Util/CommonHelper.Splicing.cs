// Stand-in for Learun.Util (Learun framework): CommonHelper, the text joining helper.
namespace Learun.Util
{
    public static partial class CommonHelper
    {
        /// <summary>
        /// 拼接两段文字：任一段为空时返回空串
        /// </summary>
        public static string SplicingLastChar(object first, object last)
        {
            string a = first?.ToString(), b = last?.ToString();
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
                return "";
            return a + b;
        }
    }
}
