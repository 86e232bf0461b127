using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqWinProductStockList
    /// </summary>
    public class ReqWinProductStockList
    {
            /// <summary>
        /// Barcodes
        /// </summary>
        public string[] Barcodes { get; set; }
        /// <summary>
        /// Device
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// OnlineMark
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// Sign
        /// </summary>
        public string Sign { get; set; }
        /// <summary>
        /// Time
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// VerId
        /// </summary>
        public string VerId { get; set; }
}
}
