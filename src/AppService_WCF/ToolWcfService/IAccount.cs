/*
 * Declares the WCF contract for store account operations: several login variants, admin password
 * check and change, account lookup and paged listing, registration, verification, mini-program
 * status and scene codes, account transfer, the JS code exchange, the gold weight display setting,
 * and consumer and shipping data. Every operation is a JSON POST with WrappedRequest, so a request
 * body is an object whose member is named after the parameter, for example {"data": {...}}.
 * Results come back in ResEntity, ResEntity<T>, ResListEntity or ResValueEntity wrappers.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using Weixin.CommonService;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// It shares the Namespace string with the payment contract. No operation sets a UriTemplate,
    /// so under WCF web binding each one is addressed by its method name. Renaming a method such as
    /// GetStorkAccountInfo or ZjPlusLogin1 therefore changes its URL and breaks callers. The
    /// parameter name data is also part of the wire format because of WrappedRequest.
    /// VerifyAccountInfo, ShowGoldWeightMark and GetCusShippingAddressModel take no parameters, so
    /// they read nothing from the request body. The Description texts appear on the WCF web help
    /// page when that page is enabled.
    /// </summary>
    [ServiceContract(Name = "IAccount", Namespace = "api.store.example")]
    public interface IAccount
    {
        /// <summary>
        /// The only member without WebInvoke. The other operations all share the same POST, JSON
        /// and wrapped-request settings, so a new operation must repeat them to be reachable the
        /// same way.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 【系统】商家用户登陆
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【系统】商家用户登陆")]
        ResEntity<ResCustomerLogin> CustomerLogin(ReqCustomerLogin data);

        /// <summary>
        /// 【系统】商家用户登陆
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【系统】商家用户登陆")]
        ResEntity<ResCustomerLogin> Login(ReqStoreAccountInfo data);

        /// <summary>
        /// 【crm】商家账号登陆
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【crm】商家账号登陆")]
        ResEntity<ResVerificationInfo> ZjPlusLogin1(ReqAccountPLUSInfo data);

        /// <summary>
        /// 【crm】商家账号登陆
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("【crm】商家账号登陆")]
        ResEntity<ResVerificationInfo> ZjPlusLogin(ReqAccountPLUSInfo data);

        /// <summary>
        /// 管理员密码验证
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("管理员密码验证")]
        ResEntity CheckManaPswd(ReqCustomerLogin data);

        /// <summary>
        /// 获取门店门店客户端账号信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店门店客户端账号信息")]
        ResEntity<ResStoreAccountInfo> GetStorkAccountInfo(ReqStoreAccountInfo data);

        /// <summary>
        /// 获取门店门店客户端账号列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店门店客户端账号列表")]
        ResListEntity<List<ResStoreAccountInfo>> GetStoreAccountList(ReqPagingData data);

        /// <summary>
        /// 修改门店客户端账号
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改门店客户端账号")]
        ResEntity AddStorkCustomer(ReqCustomerRegister data);

        /// <summary>
        /// 修改门店客户端管理员密码
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改门店客户端管理员密码")]
        ResEntity ChangeManaPswd(ReqCustomerLogin data);

        /// <summary>
        /// 修改客户门店数据设置状态
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改客户门店数据设置状态")]
        ResEntity ChangeCustomerParam(ReqStoreAccountInfo data);

        /// <summary>
        /// 注册账号资料
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("注册账号资料")]
        ResEntity RegisterAccountReg(ReqAccountRegEntity data);

        /// <summary>
        /// 认证
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("认证")]
        ResEntity<object> VerifyAccountInfo();

        /// <summary>
        /// 查询收银机应用小程序上架状态
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("查询收银机应用小程序上架状态")]
        ResEntity<object> GetWxAppMainStatus(ReqAccountPLUSInfo data);

        /// <summary>
        /// 转让账号获取账户数据
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("转让账号获取账户数据")]
        ResEntity TransfAccountAddPriceGold(ReqAccountTransfModel data);

        /// <summary>
        /// 获取小程序场景码
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取小程序场景码")]
        ResValueEntity<string> WxMiniProSceneCode(ReqGetWinMiniProCodeUrlModel data);

        /// <summary>
        /// OAuth2.0网页授权获取微信Code
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("OAuth2.0网页授权获取微信Code")]
        ResEntity<ResJsCode2Json> JsCode2Json(ReqGetJsCode2Json data);

        /// <summary>
        /// 查询客户账号展示克重
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("查询客户账号展示克重")]
        ResValueEntity<int> ShowGoldWeightMark();

        /// <summary>
        /// 保存/编辑消费者信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存/编辑消费者信息")]
        ResEntity SaveConsumerMain(ReqConsumerMainModel data);

        /// <summary>
        /// 获取客户门店信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户门店信息")]
        ResEntity<ResConsumerShippingAddress> GetCusShippingAddressModel();
    }
}
