using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqAwardPrizeModel
    /// </summary>
    public partial class ReqAwardPrizeModel
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// ActivityId
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// PrizeType
        /// </summary>
        public int? PrizeType { get; set; }
    }
}
