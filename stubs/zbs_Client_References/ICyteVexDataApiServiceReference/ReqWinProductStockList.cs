// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品库存请求
    /// </summary>
    public partial class ReqWinProductStockList : WcfBaseEntity
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string[] Barcodes { get; set; }
    }
}
