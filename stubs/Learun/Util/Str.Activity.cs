// Stand-in for Learun.Util (Learun framework): Str, the unique number used by the activity service.
using System;
using System.Text;

namespace Learun.Util
{
    /// <summary>
    /// 常用字符串方法
    /// </summary>
    public partial class Str
    {
        /// <summary>
        /// 生成唯一编号：时间（yyMMddHHmmssfff）加4位随机数字
        /// </summary>
        public static string GenUniqueNo0Text()
        {
            var sb = new StringBuilder(DateTime.Now.ToString("yyMMddHHmmssfff"));
            lock (random)
            {
                for (int i = 0; i < 4; i++)
                {
                    sb.Append(random.Next(10));
                }
            }
            return sb.ToString();
        }
    }
}
