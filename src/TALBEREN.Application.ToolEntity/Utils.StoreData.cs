using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 接口日志：信息与开关日志
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// 订单关闭倒计时：下单后 conversionMinutes 分钟关闭；在每日 closeStartHour 至 closeEndHour 点之间不计时
        /// </summary>
        public static OrderCountdown CheckCountdown_20210521(DateTime createDate, double conversionMinutes, double closeStartHour, double closeEndHour)
        {
            DateTime now = DateTime.Now;
            double passed = 0;
            for (DateTime t = createDate; t < now; t = t.AddMinutes(1))
            {
                double hour = t.Hour + t.Minute / 60d;
                bool paused = closeStartHour < closeEndHour ? hour >= closeStartHour && hour < closeEndHour : closeStartHour > closeEndHour && (hour >= closeStartHour || hour < closeEndHour);
                if (!paused)
                {
                    passed++;
                }
                if (passed >= conversionMinutes)
                {
                    break;
                }
            }
            return new OrderCountdown { CountdownMinutes = Math.Max(conversionMinutes - passed, 0) };
        }


    }

    /// <summary>
    /// 订单倒计时
    /// </summary>
    public class OrderCountdown
    {
        /// <summary>
        /// 剩余分钟数
        /// </summary>
        public double CountdownMinutes { get; set; }
    }
}
