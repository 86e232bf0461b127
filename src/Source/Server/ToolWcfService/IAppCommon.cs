/*
 * Declares the WCF service contract for the app's common functions: token status, function
 * modules, app version info, pop-up and general configuration, spread pictures, messages and their
 * read state, and system configuration. Every operation except DoWork is mapped by WebInvoke to an
 * HTTP POST that takes and returns JSON. WrappedRequest means the JSON body wraps each parameter
 * under its parameter name, so a caller sends an object such as {"data": {...}} rather than the
 * bare model. Operations without parameters, such as CheckTokenStatus and GetMessageCategoryList,
 * take no body fields. Each Description attribute repeats the summary for that operation.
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
    /// Name and Namespace make up the contract's identity in service metadata. Changing either one
    /// changes what clients bound to this contract expect.
    /// </summary>
    [ServiceContract(Name = "IAppCommon", Namespace = "api.store.example")]
    public interface IAppCommon
    {
        /// <summary>
        /// DoWork has no WebInvoke and no Description, so it gets none of the JSON request and
        /// response settings declared on the other operations.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 检查当前Token状态
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("检查当前Token状态")]
        ResValueEntity<bool> CheckTokenStatus();

        /// <summary>
        /// 天字第一号功能模块
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("天字第一号功能模块")]
        ResEntity<ResCutoutMainMdel> GetCutoutMainMdel(ReqEntryModel data);

        /// <summary>
        /// 新版功能模块
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新版功能模块")]
        ResEntity<ResFeatureChannel> GetFunctionalModuleData(ReqEntryModel data);

        /// <summary>
        /// 新版功能模块[暂时废弃] 20240905 暂时废弃
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新版功能模块[暂时废弃] 20240905 暂时废弃")]
        ResEntity<ResFeatureChannel> GetFunctionalModuleData1(ReqEntryModel data);

        /// <summary>
        /// 获取功能模块
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取功能模块")]
        ResEntity<FuncModuleData> GetFunctionalModules(ReqEntryModel data);

        /// <summary>
        /// 智慧门店对接[用户中心] 使用该接口需先先登录 ToolLoginService.svc 接口，使用对应的Token信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("智慧门店对接[用户中心] 使用该接口需先先登录 ToolLoginService.svc 接口，使用对应的Token信息")]
        ResEntity<StoreFunctionalModule> GetStoreFunctionalModule(ReqEntryModel data);

        /// <summary>
        /// 获取版本信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取版本信息")]
        ResEntity<ResUniAPPVersionModel> GetUniAppVersion(ReqUniAPPVersion data);

        /// <summary>
        /// 获取版本信息-List
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取版本信息-List")]
        ResEntity<List<ResUniAPPVersionModel>> GetUniAppVersionList(ReqUniAPPVersion data);

        /// <summary>
        /// 获取弹出公告信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取弹出公告信息")]
        ResEntity<ResConfigDetailModel> GetPopConfigModel(ReqEntryModel data);

        /// <summary>
        /// 通用配置接口
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("通用配置接口")]
        ResEntity<List<ResConfigDetailModel>> GetCommonConfigList(ReqEntryModel data);

        /// <summary>
        /// 根据类别获取单人-路径
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("根据类别获取单人-路径")]
        ResEntity<CategoryModel> GetSpreadPictureModel(ReqCategoryModel data);

        /// <summary>
        /// 消息类别列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("消息类别列表")]
        ResEntity<List<ResMessageCategoryModel>> GetMessageCategoryList();

        /// <summary>
        /// 消息列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("消息列表")]
        ResEntity<List<ResMessageModel>> GetMessageList(ReqMessageModel data);

        /// <summary>
        /// 获取消息未读数量
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取消息未读数量")]
        ResValueEntity<int> GetUnReadMessageNums(ReqMessageModel data);

        /// <summary>
        /// 更新已读消息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("更新已读消息")]
        ResEntity UpdateMsgReadStatus(ReqUpdateReadStatus data);

        /// <summary>
        /// 系统级配置信息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("系统级配置信息")]
        ResEntity<object> GetPartSysConfig(ReqCategoryModel data);
    }
}
