using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModelInfo
    /// </summary>
    public class ResSpecialMainModelInfo
    {
        /// <summary>
        /// ActivityStatus
        /// </summary>
        public int ActivityStatus { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int EnabledMark { get; set; }
    }
}
