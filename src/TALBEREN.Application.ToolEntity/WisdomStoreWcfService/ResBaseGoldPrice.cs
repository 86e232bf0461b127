using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResBaseGoldPrice
    /// </summary>
    public partial class ResBaseGoldPrice
    {
        /// <summary>
        /// BaseAU
        /// </summary>
        public decimal? BaseAU { get; set; }
        /// <summary>
        /// UpTime
        /// </summary>
        public DateTime? UpTime { get; set; }
        /// <summary>
        /// BasePT
        /// </summary>
        public decimal? BasePT { get; set; }
        /// <summary>
        /// BaseAG
        /// </summary>
        public decimal? BaseAG { get; set; }
        /// <summary>
        /// BasePD
        /// </summary>
        public decimal? BasePD { get; set; }
    }
}
