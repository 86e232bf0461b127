using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ShopSearchSetting
    {
        /// <summary>
        /// 加价方式
        /// </summary>
        public int? AddPriceCategory { get; set; }

        /// <summary>
        /// 分组金重
        /// </summary>
        public double? GroupGoldWeight { get; set; }
    }
}
