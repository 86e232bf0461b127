using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 购物车商品
    /// </summary>
    public partial class ResPlusCartList
    {
        /// <summary>
        /// 配件费
        /// </summary>
        public double AccessoryFeePrice { get; set; }
        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 足金999.9展示为999
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
    }
}
