using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using evrador_Client_References.ICyteVexCommonServiceReference;

namespace TALBEREN.Application.ToolWcfService
{
    [ServiceContract(Name = "IStoreCommon", Namespace = "api.store.example")]
    public interface IStoreCommon
    {
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 行业分类
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("行业分类")]
        ResEntity<ClassificationData> ClassificationData(WcfBaseEntity data);

        /// <summary>
        /// 金价接口
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("金价接口")]
        ResListEntity<List<ResGetWinGoldPrice>> GetGoldPrice(WcfBaseEntity data);

        /// <summary>
        /// 惊喜接口一站式接口——新版获取金价
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("惊喜接口一站式接口——新版获取金价")]
        ResListEntity<List<ResGoldPriceModel>> GetGoldPriceList(ReqPriceAddModel data = null);

        /// <summary>
        /// 获取回收金价格走对接二
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取回收金价格走对接二")]
        ResListEntity<List<ResGoldPriceModel>> GetReclaimGoldPriceList(ReqPriceAddModel data);

        /// <summary>
        /// row74 查询对应客户零售金回收价
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("row74 查询对应客户零售金回收价")]
        ResEntity<List<ResRetailGoldPriceModel>> GetRetailGoldPriceModel(ReqPriceAddModel data);

        /// <summary>
        /// 获取金价和boss系统同步
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取金价和boss系统同步")]
        ResListEntity<List<ResGetGoldPrice>> GetBaseGoldPrice(WcfBaseEntity data);

        /// <summary>
        /// 获取小程序码
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取小程序码")]
        ResValueEntity<string> GetMiniProCodeUrl(ReqGetWinMiniProCodeUrlModel data);

        /// <summary>
        /// 获取账户信息plus
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取账户信息plus")]
        ResEntity<ResGetWinAccountPLUSInfo> GetAccountPLUSInfo(ReqAccountPLUSInfo data);

        /// <summary>
        /// 新增获取账户信息plus wcf拆借
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增获取账户信息plus wcf拆借")]
        ResEntity<ResGetAccountPLUSInfo> GetStoreAccountPLUSInfo(ReqAccountPLUSInfo data);

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResValueEntity<string> SetPFPlusShowGoldWeightMark(ReqSetPFPlusShowGoldWeightMark data);

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResValueEntity<int> ShopBaseGoldPrice();

        /// <summary>
        /// 修改定价方式
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改定价方式")]
        ResEntity EditShopBaseGoldPrice(ReqGetMailSaleRateModel data);

        /// <summary>
        /// 获取定价设置列表 wcf拆借
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取定价设置列表 wcf拆借")]
        ResListEntity<List<ResGetWinPriceMechanismModel>> GetPriceMechanismSetList(ReqGetMailSaleRateModel data);

        /// <summary>
        /// 获取定价设置详情 wcf拆借
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取定价设置详情 wcf拆借")]
        ResListEntity<List<ResGetWinPriceMechanism>> GetPriceMechanism(ReqGetPriceMechanism data);

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("")]
        ResListEntity<List<SaleRateEditModel>> GetSaleRateModelList(ReqGetMailSaleRateModel data);

        /// <summary>
        /// 固定零售金加价模式列表
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("固定零售金加价模式列表")]
        ResListEntity<List<SaleRateEditModel>> GetFixedMailSaleRateList(ReqGetMailSaleRateModel data);

        /// <summary>
        /// 获取零售金加价模式详情
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取零售金加价模式详情")]
        ResEntity<SaleRateEditModel> GetMailSaleRateModel(ReqGetMailSaleRateModel data);

        /// <summary>
        /// 零售金加价模式修改 wcf拆借
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("零售金加价模式修改 wcf拆借")]
        ResValueEntity<string> SaleRateEdit(ReqSaleRateEdit data);

        /// <summary>
        /// 账号注册v2
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("账号注册v2")]
        ResEntity RegisterAccountRegV2(ReqAccountRegisterEntity data);

        /// <summary>
        /// 获取地址转文本工具
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取地址转文本工具")]
        ResEntity<ResConsumerShippingAddress> GetRevisedAddress(ReqGetRevisedAddress data);

        /// <summary>
        /// 推送mq消息
        /// </summary>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("推送mq消息")]
        ResEntity PushAppMsg(ReqMqMsgModel data);
    }
}
