// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 加入购物车
    /// </summary>
    public partial class ReqAddWinCart : WinRequest
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string[] Barcodes { get; set; }
        /// <summary>
        /// 加购商品
        /// </summary>
        public WinGoods[] GoodsList { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
    }
}
