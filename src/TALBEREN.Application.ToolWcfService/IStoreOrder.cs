/*
 * Declares the WCF contract for store ordering: carts, order creation and editing, order lists and
 * details, payment methods, WeChat Pay orders and refunds, and order sync to the ERP. Apart from
 * DoWork, each operation is a JSON POST with a wrapped request, so the body is a JSON object keyed
 * by parameter name. TALBERENPostOrderToERP is the only two-parameter operation, and it expects
 * both resOrder and zJOrderInfo keys in one body. The Task-returning operations are asynchronous
 * only on the server side, and clients call them like the rest. Several parameter types come from
 * Learun.Util.WXPayment or service-reference namespaces, so their JSON shape follows those types.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Name and Namespace fix the contract's identity in service metadata independently of the C#
    /// interface name. No operation sets a UriTemplate, so each one is addressed by its method
    /// name, and renaming a method changes the URL that clients call.
    /// </summary>
    [ServiceContract(Name = "IStoreOrder", Namespace = "api.store.example")]
    public interface IStoreOrder
    {
        /// <summary>
        /// 订单列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单列表")]
        ResListEntity<List<ResPlusOrderList>> GetOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 订单详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单详情")]
        ResEntity<ResPlusOrderEntry> GetOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// GetWxPayOrderEntry
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("GetWxPayOrderEntry")]
        Task<ResEntity<ResPlusOrderEntry>> GetWxPayOrderEntry(Learun.Util.WXPayment.QueryWxPayOrderInput data);

        /// <summary>
        /// 商城订单同步到ERP系统
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("商城订单同步到ERP系统")]
        void TALBERENPostOrderToERP(evrador_Client_References.ICyteVexOrderApiServiceReference.WinSuccess resOrder, ZJOrderInfo zJOrderInfo);

        /// <summary>
        /// 修改业务员购物车
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改业务员购物车")]
        ResEntity<string> EditCartToc(ReqEditCart data);

        /// <summary>
        /// 获取业务购物车购物车列表复杂型
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取业务购物车购物车列表复杂型")]
        ResEntity<List<ResPlusCartList>> GetCartListToc(ReqPlusCartList data);

        /// <summary>
        /// 获得顺丰物理可达信息接口
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获得顺丰物理可达信息接口")]
        ResEntity<ResExpressInfo> GetExpressInfoSF(ReqPlusOrderEntry data);

        /// <summary>
        /// 云端转换订单
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("云端转换订单")]
        ResEntity ApiTransferOrder(ReqConversionOrder data);

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改订单状态")]
        ResEntity ApiEditOrderStatus(ReqConversionOrder data);

        /// <summary>
        /// Unlike the other operations it has no WebInvoke attribute, so it declares no POST, JSON
        /// or wrapping settings of its own. It takes no input and, since it is not one-way, still
        /// returns a reply.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 8.0门店收银PAD商城购物车加购物车services
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("8.0门店收银PAD商城购物车加购物车services")]
        ResListEntity<List<string>> AddCart(ReqAddStoreCart data);

        /// <summary>
        /// 编辑购物车
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑购物车")]
        ResValueEntity<string> EditCart(zbs_Client_References.ICyteVexOrderApiServiceReference.ReqEditWinCart data);

        /// <summary>
        /// 订单列表获取
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单列表获取")]
        ResEntity<List<ResPlusOrderListModel>> GetStoreOrderList(ReqOrderListCondition data);

        /// <summary>
        /// 订单详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单详情")]
        ResEntity<ResPlusOrderModel> GetStoreOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 再次加购
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("再次加购")]
        ResEntity AddCartAgain(ReqPlusOrderEntry data);

        /// <summary>
        /// 售后申请
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("售后申请")]
        Task<ResEntity<Learun.Util.WXPayment.WxPayRefundOutput>> WxPayRefund(Learun.Util.WXPayment.WxPayRefundInput data);

        /// <summary>
        /// 售后申请查询
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("售后申请查询")]
        Task<ResEntity<Learun.Util.WXPayment.QueryRefundOutput>> QueryWxPayRefund(Learun.Util.WXPayment.QueryWxPayRefundInput data);

        /// <summary>
        /// 临时使用，更新订单状态到Redis
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("临时使用，更新订单状态到Redis")]
        ResEntity UpOrderStateTemp(ReqEditOrder data);

        /// <summary>
        /// 订单列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单列表")]
        ResEntity<List<ResPlusOrderList>> GetOrderListToc(ReqPlusOrderList data);

        /// <summary>
        /// 门店模式-获取订单明细
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("门店模式-获取订单明细")]
        ResEntity<ResPlusOrderEntry> GetOrderEntryToc(ReqPlusOrderEntry data);

        /// <summary>
        /// 门店模式-计算最优优惠券
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("门店模式-计算最优优惠券")]
        ResEntity<ResOptionalCouponModel> PreSettlementDiscount(ReqAddStoreOrder data);

        /// <summary>
        /// 耗材顾客查询自己订单列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("耗材顾客查询自己订单列表")]
        ResEntity<List<ResPlusOrderList>> GetConsumerOrderListToc(ReqPlusOrderList data);

        /// <summary>
        /// 新增采购订单
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增采购订单")]
        ResEntity<ResAddWinOrder> AddOrderV1(ReqAddStoreOrder data);

        /// <summary>
        /// 编辑订单 支付状态、订单取消、完成、删除
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑订单 支付状态、订单取消、完成、删除")]
        ResEntity<ResEditOrder> EditOrder(ReqWinEditOrder data);

        /// <summary>
        /// 获取购物车数量
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取购物车数量")]
        ResValueEntity<int> GetCartNums(ReqPlusCartList data);

        /// <summary>
        /// 获取客户店铺支持收款方式 -
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户店铺支持收款方式 -")]
        ResEntity<ResCustomerPayCategoryModel> CustomerShopPayCategory(ReqCustomerWinPayCategory data);

        /// <summary>
        /// 获取客户店铺支持收款方式列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户店铺支持收款方式列表")]
        ResEntity<List<ResCustomerPayCategoryModel>> CustomerShopPayCategoryList(zbs_Client_References.ICyteVexOrderApiServiceReference.WcfBaseEntity data);

        /// <summary>
        /// 获取订单列表筛选条件
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单列表筛选条件")]
        ResEntity<ResProductListConditionModel> GetStoreOrderConditionModel();

        /// <summary>
        /// 筛选条件查询总的条数
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("筛选条件查询总的条数")]
        ResEntity<ResProductListConditionNums> OrderListConditionNums(ReqOrderListCondition data);

        /// <summary>
        /// GetResPayLogList
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("GetResPayLogList")]
        ResEntity<List<ResOrderPayLogModel>> GetResPayLogList(ReqPlusOrderList data);

        /// <summary>
        /// Certificates
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("Certificates")]
        object Certificates(Learun.Util.WXPayment.WXPayModel data);

        /// <summary>
        /// 申请微信支付单
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("申请微信支付单")]
        ResEntity<Learun.Util.WXPayment.WxPayPlaceOrderOutput> WxPayPlaceOrder(ReqWxPayPlaceOrder data);

        /// <summary>
        /// CloseWxPayOrder
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CloseWxPayOrder")]
        Task CloseWxPayOrder(Learun.Util.WXPayment.CloseWxPayOrderInput data);

        /// <summary>
        /// AddOrder
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("AddOrder")]
        ResEntity<ResAddWinOrder> AddOrder(ReqAddStoreOrder data);

        /// <summary>
        /// EditOrderDetail
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("EditOrderDetail")]
        ResEntity EditOrderDetail(ReqWinEditOrder data);

        /// <summary>
        /// 获取购物车列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取购物车列表")]
        ResListEntity<List<ResPlusCartList>> GetCartList(ReqPlusCartList data);

        /// <summary>
        /// 获取购物车条码集合
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取购物车条码集合")]
        ResEntity<List<string>> GetCartBarcodeList(ReqPlusCartList data);

        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取订单列表")]
        ResEntity<ResPlusOrderEntry> GetClerkOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 添加购物车
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("添加购物车")]
        ResEntity<List<string>> AddCartToc(ReqAddStoreCart data);

        /// <summary>
        /// 已成交订单补单
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("已成交订单补单")]
        ResEntity<ResEditOrder> EditOrderToc(ReqConversionOrder data);

        /// <summary>
        /// 订单列表数据统计
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单列表数据统计")]
        ResEntity<ResOrderStatisticalModel> GetStatisticClerkOrderModel(ReqPlusOrderList data);

        /// <summary>
        /// 获取导购订单列表（企业导购）
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取导购订单列表（企业导购）")]
        ResEntity<List<ResPlusOrderList>> GetClerkOrderList(ReqPlusOrderList data);
    }
}
