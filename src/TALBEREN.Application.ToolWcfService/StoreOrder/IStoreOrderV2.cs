/*
 * Declares the web service contract for store carts and orders: adding and editing cart items,
 * creating, editing and converting orders, listing and reading orders, logistics, reports, pay
 * logs, and WeChat Pay placing, closing, refunding, refund queries and certificates. Every
 * operation except DoWork is a JSON POST with a wrapped request body. CloseWxPayOrder,
 * ExecQueryRefund, QueryWxPayRefund and WxPayRefund return tasks. Under SiteHost their reply type
 * is described as the task's inner type, and RequestContextBehavior's invoker waits for each task,
 * so callers get the plain result in the reply body. Some parameter types carry a namespace prefix
 * so that the type comes from that namespace.
 */
using Learun.Util.WXPayment;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using zbs_Client_References.ICyteVexOrderApiServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    [ServiceContract(Name = "IStoreOrderV2", Namespace = "api.store.example")]
    public interface IStoreOrderV2
    {
        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResListEntity<List<string>> AddCart(ToolEntity.WisdomStoreWcfService.ReqAddStoreCart data);

        /// <summary>
        /// 再次加购
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("再次加购")]
        ResEntity AddCartAgain(ReqPlusOrderEntry data);

        /// <summary>
        /// 临时接口（部分调用没有传customertype的情况）
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("临时接口（部分调用没有传customertype的情况）")]
        ResEntity<List<string>> AddCartToc(ReqAddStoreCart data);

        /// <summary>
        /// 【2021-12-14】添加商城订单（用于商城）
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【2021-12-14】添加商城订单（用于商城）")]
        ResEntity<ResAddWinOrder> AddOrder(ReqAddStoreOrder data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResEntity<ResAddWinOrder> AddOrderV1(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqAddStoreOrder data);

        /// <summary>
        /// 订单状态编辑-V2 Log:2025-03-06-同大类
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单状态编辑-V2 Log:2025-03-06-同大类")]
        ResEntity ApiEditOrderStatus(ReqConversionOrder data);

        /// <summary>
        /// 订单状态转换接口 Log:2025-03-06
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单状态转换接口 Log:2025-03-06")]
        ResEntity ApiTransferOrder(ReqConversionOrder data);

        /// <summary>
        /// 微信支付-获取证书
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("微信支付-获取证书")]
        object Certificates(WXPayModel data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        Task CloseWxPayOrder(CloseWxPayOrderInput data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResEntity<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel> CustomerShopPayCategory(ReqCustomerWinPayCategory data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResEntity<List<ToolEntity.WisdomStoreWcfService.ResCustomerPayCategoryModel>> CustomerShopPayCategoryList(evrador_Client_References.ICyteVexOrderApiServiceReference.WcfBaseEntity data);

        /// <summary>
        /// DoWork has no WebInvoke attribute, so it uses the web binding's default settings instead
        /// of the JSON POST settings of the other operations; it takes and returns nothing.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResValueEntity<string> EditCart(evrador_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart data);

        /// <summary>
        /// 编辑购物车
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑购物车")]
        ResEntity<string> EditCartToc(ReqEditCart data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResEntity<ResEditOrder> EditOrder(ReqWinEditOrder data);

        /// <summary>
        /// 【2022-06-20】修改订单
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【2022-06-20】修改订单")]
        ResEntity EditOrderDetail(ReqWinEditOrder data);

        /// <summary>
        /// 修改订单
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改订单")]
        ResEntity<ResEditOrder> EditOrderToc(ReqConversionOrder data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        Task<ResEntity<ResPlusOrderEntry>> ExecQueryRefund(QueryWxPayOrderInput data);

        /// <summary>
        /// 3.1.2.	购物车列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("3.1.2.	购物车列表")]
        ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data);

        /// <summary>
        /// 3.1.3.	购物车订单列表主商品编码
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("3.1.3.	购物车订单列表主商品编码")]
        ResEntity<List<string>> GetCartBarcodeList(ReqPlusCartList data);

        /// <summary>
        /// 平台端获取购物车列表 Log：2025-03-06
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("平台端获取购物车列表 Log：2025-03-06")]
        ResEntity<List<ResPlusCartList>> GetCartListToc(ReqPlusCartList data);

        /// <summary>
        /// 
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResValueEntity<int> GetCartNums(TALBEREN.Application.ToolEntity.WisdomStoreWcfService.ReqPlusCartList data);

        /// <summary>
        /// OpenId和PlusOrderId二选一，外部二维码传PlusOrderId
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("OpenId和PlusOrderId二选一，外部二维码传PlusOrderId")]
        ResEntity<ResPlusOrderEntry> GetClerkOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取分享订单列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取分享订单列表")]
        ResEntity<List<ResPlusOrderList>> GetClerkOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 获取用户订单列表(个人管理模块订单列表)--- 消费者金额查询
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取用户订单列表(个人管理模块订单列表)--- 消费者金额查询")]
        ResEntity<List<ResPlusOrderList>> GetConsumerOrderListToc(ReqPlusOrderList data);

        /// <summary>
        /// 获取物流信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取物流信息")]
        ResEntity<ResExpressInfo> GetExpressInfoSF(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取订单详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单详情")]
        ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取订单详情(根据配送方式调对应方法)
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单详情(根据配送方式调对应方法)")]
        ResEntity<ResPlusOrderEntry> GetOrderEntryToc(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取订单列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单列表")]
        ResListEntity<List<ResPlusOrderList>> GetOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 获取用户订单列表(个人管理模块订单列表)
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取用户订单列表(个人管理模块订单列表)")]
        ResEntity<List<ResPlusOrderList>> GetOrderListToc(ReqPlusOrderList data);

        /// <summary>
        /// 获取访问报表链接
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取访问报表链接")]
        ResValueEntity<string> GetReportPath(ReqReportModel data);

        /// <summary>
        /// 获取支付记录
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取支付记录")]
        ResEntity<List<ResOrderPayLogModel>> GetResPayLogList(ReqPlusOrderList data);

        /// <summary>
        /// 获取返利统计订单模型
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取返利统计订单模型")]
        ResEntity<ResOrderStatisticalModel> GetStatisticClerkOrderModel(ReqPlusOrderList data);

        /// <summary>
        /// 获取商品条件列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取商品条件列表")]
        ResEntity<ResProductListConditionModel> GetStoreOrderConditionModel();

        /// <summary>
        /// 商城订单详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("商城订单详情")]
        ResEntity<ResPlusOrderModel> GetStoreOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取订单列表 *已增加会员内购和限额控制*
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单列表 *已增加会员内购和限额控制*")]
        ResEntity<List<ResPlusOrderListModel>> GetStoreOrderList(ReqOrderListCondition data);

        /// <summary>
        /// 获取订单搜索条件商品总数
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单搜索条件商品总数")]
        ResEntity<ResProductListConditionNums> OrderListConditionNums(ReqOrderListCondition data);

        /// <summary>
        /// 订单预结算
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单预结算")]
        ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data);

        /// <summary>
        /// 微信退款查询
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("微信退款查询")]
        Task<ResEntity<QueryRefundOutput>> QueryWxPayRefund(QueryWxPayRefundInput data);

        /// <summary>
        /// 删除TOC门店订单缓存接口
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除TOC门店订单缓存接口")]
        ResEntity UpOrderStateTemp(ReqEditOrder data);

        /// <summary>
        /// 微信支付-去支付|可测试
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("微信支付-去支付|可测试")]
        ResEntity<WxPayPlaceOrderOutput> WxPayPlaceOrder(ReqWxPayPlaceOrder data);

        /// <summary>
        /// 微信退款
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("微信退款")]
        Task<ResEntity<WxPayRefundOutput>> WxPayRefund(WxPayRefundInput data);
    }
}
