// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 购物车下单
    /// </summary>
    public partial class ReqAddWinOrder : WinRequest
    {
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string[] CartIds { get; set; }
        /// <summary>
        /// 下单商品
        /// </summary>
        public WinCartNew[] CartList { get; set; }
        /// <summary>
        /// 收货信息
        /// </summary>
        public WinAccept Accept { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 金价标识
        /// </summary>
        public string GoldTag { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        public string OrderFrom { get; set; }
        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal? TotalCouponPrice { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
    }
}
