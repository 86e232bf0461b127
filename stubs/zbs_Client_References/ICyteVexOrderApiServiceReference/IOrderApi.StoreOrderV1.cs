// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): the
// members of IOrderApi that StoreOrder calls.
namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial interface IOrderApi
    {
        /// <summary>
        /// 订单列表
        /// </summary>
        OrderApiResult<ResWinGetPlusOrderList[]> GetOrderList(ReqWinGetPlusOrderList data);
        /// <summary>
        /// 下单（购物车商品生成订单）
        /// </summary>
        OrderApiResult<ResAddWinOrder> AddOrder(ReqAddWinOrder data);
        /// <summary>
        /// 加入购物车
        /// </summary>
        OrderApiResult<string[]> AddCart(ReqAddWinCart data);
        /// <summary>
        /// 修改订单信息（收货信息、备注）
        /// </summary>
        OrderApiResult<ResEditOrder> EditOrderDetail(ReqWinEditOrder data);
    }
}
