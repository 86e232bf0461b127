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
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 商品参数
        /// </summary>
        public string Parameters { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public double? GoldPrice { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public double SellPrice { get; set; }
        /// <summary>
        /// 附加工费
        /// </summary>
        public double SaleOtherFeePrice { get; set; }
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
        /// 标签
        /// </summary>
        public List<NormalTag> Tags { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 不可下单的原因
        /// </summary>
        public Error Error { get; set; }
    }
}
