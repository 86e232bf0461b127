using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResProductStockCondition
    /// </summary>
    public class ResProductStockCondition
    {
        /// <summary>
        /// GoldWeightStrs
        /// </summary>
        public string[] GoldWeightStrs { get; set; }
        /// <summary>
        /// GramFilterMark
        /// </summary>
        public int GramFilterMark { get; set; }
        /// <summary>
        /// SizeStrs
        /// </summary>
        public string[] SizeStrs { get; set; }
    }
}
