// Stand-in for Learun.Util.Common (Learun framework): CommonMethod, the number helper of the raffle.
using System;

namespace Learun.Util.Common
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static partial class CommonMethod
    {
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
