using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// StockGoldWeightModel
    /// </summary>
    public class StockGoldWeightModel
    {
        /// <summary>
        /// GoldWeight
        /// </summary>
        public double GoldWeight { get; set; }
        /// <summary>
        /// SizeStr
        /// </summary>
        public string SizeStr { get; set; }
        /// <summary>
        /// WeightQty
        /// </summary>
        public long? WeightQty { get; set; }
    }
}
