// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 订单列表中的明细
    /// </summary>
    public partial class WinOutOrderListEntry
    {
        /// <summary>
        /// 订单明细ID
        /// </summary>
        public string OrderEntryId { get; set; }

        /// <summary>
        /// 产品ID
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
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public double? GoldPrice { get; set; }

        /// <summary>
        /// 金重
        /// </summary>
        public string GoldWeight { get; set; }

        /// <summary>
        /// 售价
        /// </summary>
        public double? SellPrice { get; set; }

        /// <summary>
        /// 成本价
        /// </summary>
        public double? CostPrice { get; set; }

        /// <summary>
        /// 工费
        /// </summary>
        public double? SaleFeePrice { get; set; }

        /// <summary>
        /// 附加工费
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }

        /// <summary>
        /// 价格机制ID
        /// </summary>
        public string PriceMechanismId { get; set; }

        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryItemId { get; set; }
    }
}
