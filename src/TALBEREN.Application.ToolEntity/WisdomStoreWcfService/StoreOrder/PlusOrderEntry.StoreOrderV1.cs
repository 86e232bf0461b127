using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class PlusOrderEntry
    {
        /// <summary>
        /// 商品金价部分
        /// </summary>
        public double GoodsPrice { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double WorkFee { get; set; }

        /// <summary>
        /// 配件费
        /// </summary>
        public double AccessoryFeePrice { get; set; }

        /// <summary>
        /// 附加工费
        /// </summary>
        public double? AddFee { get; set; }

        /// <summary>
        /// 附加工费说明
        /// </summary>
        public string AddFeeStr { get; set; }

        /// <summary>
        /// 工费单价
        /// </summary>
        public double? Fee { get; set; }

        /// <summary>
        /// 工费说明
        /// </summary>
        public string FeeStr { get; set; }

        /// <summary>
        /// 价格说明
        /// </summary>
        public string GoodsStr { get; set; }

        /// <summary>
        /// 工费名称
        /// </summary>
        public string ProcessFeeName { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public double? CostPrice { get; set; }

        /// <summary>
        /// 优惠后价格
        /// </summary>
        public double? DiscountedPrice { get; set; }

        /// <summary>
        /// 利润
        /// </summary>
        public double? ProfitPrice { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string GoodsImg { get; set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public string SizeStr { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int MainStoneMark { get; set; }

        /// <summary>
        /// 无库存标识
        /// </summary>
        public int NoStockMark { get; set; }

        /// <summary>
        /// 价格机制标识
        /// </summary>
        public int PriceMechanismMark { get; set; }

        /// <summary>
        /// 价格机制类型
        /// </summary>
        public int PriceMechanismType { get; set; }

        /// <summary>
        /// 显示工费标识
        /// </summary>
        public int ShowFeeMark { get; set; }

        /// <summary>
        /// 特价标识
        /// </summary>
        public int SpecialMark { get; set; }
    }
}
