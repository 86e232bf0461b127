using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductStockCondition
    /// </summary>
    public partial class ResProductStockCondition
    {
        /// <summary>
        /// GramFilterMark
        /// </summary>
        public int? GramFilterMark { get; set; }
        /// <summary>
        /// SizeStrs
        /// </summary>
        public string[] SizeStrs { get; set; }
        /// <summary>
        /// GoldWeightStrs
        /// </summary>
        public string[] GoldWeightStrs { get; set; }
    }
}
