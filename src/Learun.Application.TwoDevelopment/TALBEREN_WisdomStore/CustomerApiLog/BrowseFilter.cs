/*
 * Decides whether a browse record's time falls in the requested window; the browse statistics use
 * it to filter records.
 */
using Learun.Util;
using System;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 浏览记录查询的时间条件
    /// </summary>
    public static class BrowseFilter
    {
        /// <summary>
        /// 时间是否在查询范围内：有开始和结束日期时在两者之间，否则按日期范围（1 今天，2 近一周，3 近一月，4 近半年，5 近一年），都没有时不限
        /// </summary>
        public static bool InDateRange(ReqBrowseProduct data, DateTime? date)
        {
            if (data == null)
            {
                // No request means no time limit.
                return true;
            }
            if (!data.StartDate.IsEmpty() && !data.EndDate.IsEmpty())
            {
                DateTime startDate = data.StartDate.ToDate(), endDate = data.EndDate.ToDate();
                // Both bounds are exclusive, and a null date fails the comparison.
                return date > startDate && date < endDate;
            }
            if (data.DateType.IsEmpty())
            {
                return true;
            }
            DateTime today = DateTime.Now.Date, since;
            switch (data.DateType)
            {
                case 1:
                    // DateType 1 keeps records since today's midnight. A value of 2, or any
                    // unknown value, falls to the seven-day default.
                    since = today;
                    break;
                case 3:
                    // For a month, if today is the 15th the window starts after midnight on the
                    // 16th of last month. Half-year and year shift back 6 and 12 months the same
                    // way.
                    since = today.AddMonths(-1).AddDays(1);
                    break;
                case 4:
                    since = today.AddMonths(-6).AddDays(1);
                    break;
                case 5:
                    since = today.AddMonths(-12).AddDays(1);
                    break;
                default:
                    // Today minus 6 days covers today and the six days before it.
                    since = today.AddDays(-6);
                    break;
            }
            // Records later than the current moment are excluded. The start is exclusive, so a
            // record at exactly midnight of the first day drops out.
            return date <= DateTime.Now && date > since;
        }
    }
}
