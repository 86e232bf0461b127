using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 线下活动
    /// </summary>
    public class ResActiveCenterModel
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActiveName { get; set; }

        /// <summary>
        /// 卡券ID
        /// </summary>
        public string CouponMainId { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ActivityStartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ActivityEndDate { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
