using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResBaseGoldPrice
    /// </summary>
    public class ResBaseGoldPrice
    {
            /// <summary>
        /// BaseAG
        /// </summary>
        public string BaseAG { get; set; }
        /// <summary>
        /// BaseAU
        /// </summary>
        public string BaseAU { get; set; }
        /// <summary>
        /// BasePD
        /// </summary>
        public string BasePD { get; set; }
        /// <summary>
        /// BasePT
        /// </summary>
        public string BasePT { get; set; }
        /// <summary>
        /// UpTime
        /// </summary>
        public DateTime? UpTime { get; set; }
}
}
