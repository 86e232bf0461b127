using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGetGoldPrice
    /// </summary>
    public partial class ResGetGoldPrice
    {
        /// <summary>
        /// GoldName
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public double? Price { get; set; }
        /// <summary>
        /// DateTime
        /// </summary>
        public string DateTime { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
    }
}
