using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialMainModelInfo
    /// </summary>
    public partial class ResSpecialMainModelInfo
    {
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// ActivityStatus
        /// </summary>
        public int? ActivityStatus { get; set; }
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
    }
}
