// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, object mapping and number helpers.
using System;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class CommonMethod
    {
        /// <summary>
        /// 把源对象的同名属性值复制到目标对象
        /// </summary>
        public static void Mapper<TTarget, TSource>(TSource source, ref TTarget target)
        {
            source.Mapper<TTarget, TSource>(ref target);
        }

        /// <summary>
        /// 使数值成为整数的10的幂（如 0.25 为 100，12.5 为 10，30 为 1）
        /// </summary>
        public static int GetSignificantFigure(decimal value)
        {
            int figure = 1;
            decimal scaled = Math.Abs(value);
            while (scaled != Math.Truncate(scaled) && figure < 1000000)
            {
                scaled *= 10;
                figure *= 10;
            }
            return figure;
        }
    }
}
