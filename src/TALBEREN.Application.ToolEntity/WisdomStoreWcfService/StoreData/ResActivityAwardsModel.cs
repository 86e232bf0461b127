using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityAwardsModel
    /// </summary>
    public class ResActivityAwardsModel
    {
            /// <summary>
        /// AwardTitle
        /// </summary>
        public string AwardTitle { get; set; }
        /// <summary>
        /// PrizeLevel
        /// </summary>
        public int PrizeLevel { get; set; }
        /// <summary>
        /// PrizeType
        /// </summary>
        public int PrizeType { get; set; }
}
}
