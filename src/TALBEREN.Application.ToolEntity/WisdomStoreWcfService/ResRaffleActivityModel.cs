using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResRaffleActivityModel
    /// </summary>
    public partial class ResRaffleActivityModel
    {
        /// <summary>
        /// ActivityId
        /// </summary>
        public string ActivityId { get; set; }

        /// <summary>
        /// StartDate
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// EndDate
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// RedemptionEndDate
        /// </summary>
        public DateTime? RedemptionEndDate { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// OnLineMark
        /// </summary>
        public int? OnLineMark { get; set; }
    }
}
