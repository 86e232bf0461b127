using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResActivityAwardsModel
    /// </summary>
    public partial class ResActivityAwardsModel
    {
        /// <summary>
        /// PrizeLevel
        /// </summary>
        public int? PrizeLevel { get; set; }
        /// <summary>
        /// AwardTitle
        /// </summary>
        public string AwardTitle { get; set; }
        /// <summary>
        /// PrizeType
        /// </summary>
        public int? PrizeType { get; set; }

        /// <summary>
        /// AwardsId
        /// </summary>
        public string AwardsId { get; set; }
        /// <summary>
        /// DrawNums
        /// </summary>
        public int? DrawNums { get; set; }

        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// PrizeCategory
        /// </summary>
        public int? PrizeCategory { get; set; }

        /// <summary>
        /// PrizeId
        /// </summary>
        public string PrizeId { get; set; }
    }
}
