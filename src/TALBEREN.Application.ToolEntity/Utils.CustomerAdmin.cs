using System;

namespace TALBEREN.Application.ToolEntity
{
    public static partial class Utils
    {
        /// <summary>
        /// 写信息日志
        /// </summary>
        public static void WriteLog(string message)
        {
            WriteLog("INFO", "", message);
        }

        /// <summary>
        /// 商城订单提单倒计时：下单后 conversionMinutes 分钟内可提单（Mark=0，CountdownMinutes 为剩余分钟）；
        /// 超时或当前时间在每日关单时段 [closeStartHour, closeEndHour) 内不可提单（Mark=1）
        /// </summary>
        public static CountdownResult CheckCountdown_20210521(DateTime createDate, double conversionMinutes, double closeStartHour, double closeEndHour, int mode)
        {
            var now = DateTime.Now;
            double remaining = (createDate.AddMinutes(conversionMinutes) - now).TotalMinutes;
            bool closed = closeEndHour > closeStartHour && now.TimeOfDay.TotalHours >= closeStartHour && now.TimeOfDay.TotalHours < closeEndHour;
            return new CountdownResult { Mark = remaining <= 0 || closed ? 1 : 0, CountdownMinutes = Math.Max(remaining, 0) };
        }

        /// <summary>
        /// 倒计时结果
        /// </summary>
        public class CountdownResult
        {
            /// <summary>
            /// 1=不可提单
            /// </summary>
            public int Mark { get; set; }

            /// <summary>
            /// 剩余分钟
            /// </summary>
            public double CountdownMinutes { get; set; }
        }
    }
}
