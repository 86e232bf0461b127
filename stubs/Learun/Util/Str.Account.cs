// Stand-in for Learun.Util (Learun framework): Str, the unique-code generator.
using System;

namespace Learun.Util
{
    /// <summary>
    /// 常用字符串方法
    /// </summary>
    public partial class Str
    {
        /// <summary>
        /// 生成唯一编码（时间戳36进制加随机码）
        /// </summary>
        public static string GenUniqueText()
        {
            long ticks = DateTime.Now.Ticks;
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string text = "";
            while (ticks > 0)
            {
                text = chars[(int)(ticks % 36)] + text;
                ticks /= 36;
            }
            return text + GenUnique6Text();
        }
    }
}
