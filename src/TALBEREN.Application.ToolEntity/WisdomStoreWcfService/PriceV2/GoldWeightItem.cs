using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 克重区间
    /// </summary>
    public partial class GoldWeightItem
    {
        /// <summary>
        /// 起始克重
        /// </summary>
        public decimal? StartGold { get; set; }
        /// <summary>
        /// 结束克重
        /// </summary>
        public decimal? EndGold { get; set; }
    }
}
