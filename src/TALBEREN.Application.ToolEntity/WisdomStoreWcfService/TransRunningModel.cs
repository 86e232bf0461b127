/*
 * Holds a running period twice: as exact start and end timestamps, and as the start and end days
 * cut back to midnight for whole-day comparisons.
 */
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 转换后的运行时间区间
    /// </summary>
    public class TransRunningModel
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// 开始日期（当天零点）
        /// </summary>
        public DateTime StartDay { get; set; }

        /// <summary>
        /// 结束日期（当天零点）
        /// </summary>
        public DateTime EndDay { get; set; }
    }
}
