/*
 * Declares the customer-admin WCF service contract. It covers consultant login and admin tokens,
 * password and customer edits, the store account list, performance and pending-order statistics,
 * mall order list, detail, edit, transfer and validation, and customer lists and details. Apart
 * from DoWork, every operation is an HTTP POST whose JSON request body wraps the single argument
 * under its parameter name, for example {"data": {...}}, and each one answers with JSON. Results
 * come back in ResEntity, ResEntity<T> or ResValueEntity<bool> envelopes. Several operations share
 * ReqCustomerAdminModel or ReqPlusOrderList as their request type.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// Name and Namespace together fix the contract identity that appears in service metadata.
    /// Changing either one breaks clients generated against the current values, even if every
    /// operation stays the same. ICollectionService and IAppData use the same namespace string. No
    /// operation sets a UriTemplate, so the web HTTP behavior addresses each one by its method name
    /// under the endpoint address. Renaming a method therefore changes its URL for HTTP callers.
    /// </summary>
    [ServiceContract(Name = "ICustomerAdmin", Namespace = "api.store.example")]
    public interface ICustomerAdmin
    {
        /// <summary>
        /// DoWork has OperationContract but no WebInvoke, so it does not get the POST,
        /// wrapped-request and JSON settings declared on the other operations. Under a web HTTP
        /// endpoint it keeps that behavior's defaults instead. CheckIsAdmin, by contrast, takes no
        /// parameter at all, so its wrapped request body carries no members. When the WCF web help
        /// page is enabled, it shows each operation's Description text.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 登录
        /// 顾问账号端登陆接口
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("登录")]
        ResEntity<ResCustomerLogin> CustomerAdminLogin(ReqCustomerLogin data);

        /// <summary>
        /// 钻石会员验证接口
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("钻石会员验证接口")]
        ResEntity<ResVerificationInfo> ZjPlusLogin(ReqAccountPLUSInfo data);

        /// <summary>
        /// 修改密码（OperationType=1 时重置密码）
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改密码")]
        ResEntity EditPassword(ReqEditPasswordModel data);

        /// <summary>
        /// 顾问子账号详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("顾问子账号详情")]
        ResEntity<ResCustomerModel> GetAccountInfo(ReqAccountPLUSInfo data);

        /// <summary>
        /// 修改顾客信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改顾客信息")]
        ResEntity ChangeCustomerParam(ReqCustomerMainModel data);

        /// <summary>
        /// 获取该管理员账号下门店列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取该管理员账号下门店列表")]
        ResEntity<List<ResCustomerModel>> GetAccountList(ReqCustomerAdminModel data);

        /// <summary>
        /// 获取该管理员账号下门店列表的单版顾问和所有顾问的实绩统计
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取该管理员账号下门店列表的单版顾问和所有顾问的实绩统计")]
        ResEntity<ResClerkStatisticalModel> GetCustomerStatisticalModel(ReqCustomerAdminModel data);

        /// <summary>
        /// 检验是否机构管理员
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("检验是否机构管理员")]
        ResValueEntity<bool> CheckIsAdmin();

        /// <summary>
        /// 获取顾问虚拟账号
        /// 顾问跳转小程序专用
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取顾问虚拟账号")]
        ResEntity<ResVirtualLoginModel> GetVirtualLoginModel(ReqCustomerAdminModel data);

        /// <summary>
        /// 测试 缓存是否按照配置的写入规则
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("测试 缓存是否按照配置的写入规则")]
        ResEntity<string> GetVirtualLoginModelWrite(ReqCustomerAdminModel data);

        /// <summary>
        /// AccountType是pc检验维护人账号参数
        /// 目前用于会员专属客服账号
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("AccountType是pc检验维护人账号参数")]
        ResEntity<ResCustomerLogin> GetAdminToken(ReqCustomerLogin data);

        /// <summary>
        /// 订单核销-统计接口，机构端
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("订单核销-统计接口，机构端")]
        ResEntity<ResClerkStatisticalModel> GetPendingStatisticalModel(ReqCustomerAdminModel data);

        /// <summary>
        /// 获取商城订单列表统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取商城订单列表统计")]
        ResEntity<List<ResCustomerModel>> GetStatisticOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 获取机构端订单列表
        /// 使用机构token
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取机构端订单列表")]
        ResEntity<List<ResOrderListModel>> GetOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 顾客专属客服端订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("顾客专属客服端订单")]
        ResEntity<List<ResPlusOrderListModel>> GetMallOrderList(ReqPlusOrderList data);

        /// <summary>
        /// 商城订单明细
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("商城订单明细")]
        ResEntity<ResPlusOrderEntry> GetMallOrderEntry(ReqPlusOrderEntry data);

        /// <summary>
        /// 编辑订单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑订单")]
        ResEntity<ResEditTocOrder> EditOrder(ReqEditOrder data);

        /// <summary>
        /// 转单
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("转单")]
        ResEntity ApiTransferOrder(ReqConversionOrder data);

        /// <summary>
        /// 商城订单集合验证
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("商城订单集合验证")]
        ResEntity CheckMallOrderList(ReqPlusOrderEntry data);

        /// <summary>
        /// 获取机构端顾客列表统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取机构端顾客列表统计")]
        ResEntity<List<ResCustomerModel>> GetStatisticConsumerList(ReqCustomerAdminModel data);

        /// <summary>
        /// 主账号顾客统计
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("主账号顾客统计")]
        ResEntity<ResStatisticConsumerModel> GetStatisticConsumerModel(ReqCustomerAdminModel data);

        /// <summary>
        /// 顾客管理机构端
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("顾客管理机构端")]
        ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqCustomerAdminModel data);

        /// <summary>
        /// 顾客专属客服端-顾客详情
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("顾客专属客服端-顾客详情")]
        ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data);
    }
}
