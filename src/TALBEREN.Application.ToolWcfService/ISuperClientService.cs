using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 门店客户服务：导购文章、会员标签、会员、顾问、线下活动卡券
    /// </summary>
    [ServiceContract(Name = "ISuperClientService", Namespace = "api.store.example")]
    public interface ISuperClientService
    {
        /// <summary>
        /// 禁用并切换顾问
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("禁用并切换顾问")]
        ResEntity ChangeCustomerClerkModel(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 校验手机号 保证全局唯一
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("校验手机号 保证全局唯一")]
        ResValueEntity<bool> CheckUsedClerkMobile(ReqCustomerClerkModel data);

        /// <summary>
        /// 新增或修改线下活动卡券
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增或修改线下活动卡券")]
        ResEntity EditActiveCouponModel(ReqActivityCouponMainModel reqData);

        /// <summary>
        /// 编辑门店客户信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑门店客户信息")]
        ResEntity EditConsumerMainModel(ReqConsumerTagMainModel data);

        /// <summary>
        /// 编辑顾问信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑顾问信息")]
        ResEntity EditCustomerClerkModel(ReqEditClerkModel reqData);

        /// <summary>
        /// 新增或修改标签
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增或修改标签")]
        ResEntity EidtConsumerTagMain(ReqConsumerTagMainModel data);

        /// <summary>
        /// 获取指定主卡券详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取指定主卡券详情")]
        ResEntity<ResActivityCouponMainModel> GetActiveCouponMainModel(ReqActiveCouponModel data);

        /// <summary>
        /// 获取顾问会员详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取顾问会员详情")]
        ResEntity<ResClerkStatisticalModel> GetClerkStatisticalModel(ReqConsumerModel data);

        /// <summary>
        /// 获取门店用户列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店用户列表")]
        ResListEntity<List<ResConsumerMainModel>> GetConsumerMainList(ReqConsumerModel data);

        /// <summary>
        /// 获取门店的标签树形结构
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店的标签树形结构")]
        ResListEntity<List<ResConsumerTagMainList>> GetConsumerTagMainList(ReqConsumerModel data);

        /// <summary>
        /// 获取门店指定标签详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店指定标签详情")]
        ResEntity<ResConsumerTagMain> GetConsumerTagMainModel(ReqConsumerModel data);

        /// <summary>
        /// 获取门店可选择的线下活动卡券优惠券列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店可选择的线下活动卡券优惠券列表")]
        ResEntity<List<ActiveCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data);

        /// <summary>
        /// 获取顾问列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取顾问列表")]
        ResEntity<List<ResCustomerClerkModel>> GetCustomerClerkList(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 获取顾问信息详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取顾问信息详情")]
        ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 获取门店所有线下活动卡券
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店所有线下活动卡券")]
        ResEntity<List<ResActiveCenterModel>> GetResActiveCenterList(ReqActiveCouponModel data);

        /// <summary>
        /// 获取用户列表关联的顾问
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取用户列表关联的顾问")]
        ResEntity<List<ResClerkConsumerModel>> GetResClerkConsumerList(ReqClerkConsumerModel data);

        /// <summary>
        /// 获取门店客户对应顾问微信详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店客户对应顾问微信详情")]
        ResEntity<ResClerkConsumerModel> GetResClerkConsumerMainModel(ReqClerkConsumerModel data);

        /// <summary>
        /// 获取用户关联的顾问
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取用户关联的顾问")]
        ResEntity<ResClerkConsumerModel> GetResClerkConsumerModel(ReqClerkConsumerModel data);

        /// <summary>
        /// 获取门店的客户列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店的客户列表")]
        ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqConsumerModel data);

        /// <summary>
        /// 获取门店客户详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店客户详情")]
        ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data);

        /// <summary>
        /// 获取导购文章列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取导购文章列表")]
        ResEntity<List<ResShopAdDetailModel>> GetShopAdDetailModelList(ReqShopAdDetailList data);

        /// <summary>
        /// 消费者互动操作
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("消费者互动操作")]
        ResValueEntity<bool> InsertShopAdDetailInteraction(ShopAdDetailInteraction data);

        /// <summary>
        /// 移除标签
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("移除标签")]
        ResEntity RemoveConsumerTag(ReqConsumerTagMainModel data);

        /// <summary>
        /// 设定顾问置顶 置顶保存的是修改时间
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("设定顾问置顶 置顶保存的是修改时间")]
        ResEntity SetCustomerClerkTop(ReqCustomerClerkModel data);

        /// <summary>
        /// 获取门店小程序类别
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取门店小程序类别")]
        ResListEntity<List<ResShopAdCategory>> ShopAdCategoryList(ReqShopAdCategory data);

        /// <summary>
        /// 获取导购文章详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取导购文章详情")]
        ResEntity<ResShopAdDetailModel> ShopAdDetail(ReqShopAdDetail data);
    }
}
