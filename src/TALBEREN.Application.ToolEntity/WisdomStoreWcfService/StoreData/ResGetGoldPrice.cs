using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResGetGoldPrice
    /// </summary>
    public class ResGetGoldPrice
    {
        /// <summary>
        /// DateTime
        /// </summary>
        public string DateTime { get; set; }
        /// <summary>
        /// GoldName
        /// </summary>
        public string GoldName { get; set; }
        /// <summary>
        /// Price
        /// </summary>
        public double Price { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
