// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): IOrderApi,
// its service contract; its members are added as the code calls them.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单接口（购物车与订单）
    /// </summary>
    public partial interface IOrderApi
    {
        /// <summary>
        /// 购物车列表
        /// </summary>
        OrderApiResult<ResWinCartList[]> GetCartList(ReqGetWinCartList data);
        /// <summary>
        /// 购物车件数
        /// </summary>
        OrderApiResult<int> GetCartNums(ReqGetWinCartList data);
        /// <summary>
        /// 编辑购物车
        /// </summary>
        OrderApiResult<string> EditCart(ReqEditWinCart data);
        /// <summary>
        /// 订单详情
        /// </summary>
        OrderApiResult<ResWinGetPlusOrderEntry> GetOrderEntry(ReqWinGetPlusOrderEntry data);
        /// <summary>
        /// 编辑订单
        /// </summary>
        OrderApiResult<ResEditOrder> EditOrder(ReqWinEditOrder data);
    }
}
