using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 订单明细（订单列表）
    /// </summary>
    public partial class ResPlusOrderEntityModel
    {
        /// <summary>
        /// 订单明细ID
        /// </summary>
        public string OrderEntryId { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }

        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string Parameters { get; set; }

        /// <summary>
        /// 商品图片
        /// </summary>
        public string GoodsImg { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public string Quantity { get; set; }

        /// <summary>
        /// 金重
        /// </summary>
        public string GoldWeight { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public string SellPrice { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public string CostPrice { get; set; }

        /// <summary>
        /// 利润
        /// </summary>
        public double ProfitPrice { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double Fee { get; set; }

        /// <summary>
        /// 工费说明
        /// </summary>
        public string FeeStr { get; set; }

        /// <summary>
        /// 附加工费
        /// </summary>
        public double AddFee { get; set; }

        /// <summary>
        /// 附加工费说明
        /// </summary>
        public string AddFeeStr { get; set; }

        /// <summary>
        /// 配件费
        /// </summary>
        public double AccessoryFeePrice { get; set; }

        /// <summary>
        /// 工费合计
        /// </summary>
        public double WorkFee { get; set; }

        /// <summary>
        /// 工费名称
        /// </summary>
        public string ProcessFeeName { get; set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public string SizeStr { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int MainStoneMark { get; set; }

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

        /// <summary>
        /// 标签
        /// </summary>
        public List<NormalTag> Tags { get; set; }
    }
}
