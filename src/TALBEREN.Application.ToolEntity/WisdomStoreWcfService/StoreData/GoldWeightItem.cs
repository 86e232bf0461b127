using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// GoldWeightItem
    /// </summary>
    public class GoldWeightItem
    {
        /// <summary>
        /// EndGold
        /// </summary>
        public decimal? EndGold { get; set; }
        /// <summary>
        /// StartGold
        /// </summary>
        public decimal? StartGold { get; set; }
    }
}
