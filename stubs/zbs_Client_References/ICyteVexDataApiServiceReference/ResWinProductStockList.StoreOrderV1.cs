// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品库存：库存号与款号
    /// </summary>
    public partial class ResWinProductStockList
    {
        /// <summary>
        /// 库存Id
        /// </summary>
        public string StockId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
