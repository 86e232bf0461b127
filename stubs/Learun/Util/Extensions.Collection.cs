// Stand-in for Learun.Util (Learun framework): Extensions, the conversions that CollectionService calls.
namespace Learun.Util
{
    public static partial class Extensions
    {
        /// <summary>
        /// 转为字符串，null 为空字符串
        /// </summary>
        public static string ToSafeString(this object obj)
        {
            return obj == null ? string.Empty : obj.ToString().Trim();
        }
    }
}
