using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class StockExpansionEntity
    {
        /// <summary>
        /// 主石名称
        /// </summary>
        public string MSName { get; set; }

        /// <summary>
        /// 辅石名称
        /// </summary>
        public string FSName { get; set; }

        /// <summary>
        /// 金重
        /// </summary>
        public double? StockGoldWeight { get; set; }

        /// <summary>
        /// 配件重
        /// </summary>
        public double? AccessoryWeight { get; set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public string StockSize { get; set; }
    }
}
