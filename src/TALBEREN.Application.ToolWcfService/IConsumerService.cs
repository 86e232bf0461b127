/*
 * Declares the web service contract that exposes consumer-side operations over HTTP with JSON. It
 * covers member shipping addresses, member data and tags, coupon lists and the claim, use and
 * recovery of coupons, promotion registration, consultant lookup and binding, and customer
 * feedback. Every operation except DoWork is a POST that reads and writes JSON using the wrapped
 * request style. Under that style the body must be a JSON object whose property is named after the
 * parameter, for example {"data": {...}}, so renaming a parameter breaks existing callers.
 * Responses are not wrapped, so the serialized ResEntity, ResListEntity or ResValueEntity is the
 * whole response body.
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
    /// Name and Namespace set the contract identity that clients see in metadata, whatever the
    /// interface is called. Changing either one changes the published contract. ISuperClientService
    /// uses the same namespace and declares several operations with the same names and request
    /// types, but it is a separate contract with its own endpoint. Adding an operation here means
    /// giving it the same WebInvoke settings, or its JSON shape will differ from the rest.
    /// </summary>
    [ServiceContract(Name = "IConsumerService", Namespace = "api.store.example")]
    public interface IConsumerService
    {
        /// <summary>
        /// DoWork has no WebInvoke attribute, so it gets none of the explicit POST, JSON and
        /// wrapped-request settings used by the others. The web behaviour's defaults apply to it.
        /// It takes no arguments and returns nothing.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 普通-返回会员收货地址列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-返回会员收货地址列表数据")]
        ResListEntity<List<ResConsumerShippingAddress>> GetShippingAddressList(ReqConsumerShippingAddressList data);

        /// <summary>
        /// 普通-返回会员收货地址数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-返回会员收货地址数据")]
        ResEntity<ResConsumerShippingAddress> GetShippingAddressModel(ReqConsumerShippingAddressList data);

        /// <summary>
        /// 普通-添加会员配送地址
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-添加会员配送地址")]
        ResEntity AddShippingAddress(ReqConsumerShippingAddress data);

        /// <summary>
        /// 普通-修改会员配送地址
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-修改会员配送地址")]
        ResEntity EditShippingAddress(ReqEditShippingAddress data);

        /// <summary>
        /// CRM-获取会员数据
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-获取会员数据")]
        ResEntity<ResConsumerMainModel> GetResConsumerMainModel(ReqConsumerModel data);

        /// <summary>
        /// CRM-返回会员标签列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-返回会员标签列表数据")]
        ResListEntity<List<ResConsumerTagMainList>> GetConsumerTagMainList(ReqConsumerModel data);

        /// <summary>
        /// CRM-返回会员标签详情
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-返回会员标签详情")]
        ResEntity<ResConsumerTagMain> GetConsumerTagMainModel(ReqConsumerModel data);

        /// <summary>
        /// CRM-编辑/移除会员标签
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-编辑/移除会员标签")]
        ResEntity EidtConsumerTagMain(ReqConsumerTagMainModel data);

        /// <summary>
        /// CRM-移除标签下的会员用户
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-移除标签下的会员用户")]
        ResEntity RemoveConsumerTag(ReqConsumerTagMainModel data);

        /// <summary>
        /// CRM-返回会员列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-返回会员列表数据")]
        ResEntity<List<ResConsumerMainModel>> GetResConsumerList(ReqConsumerModel data);

        /// <summary>
        /// CRM-返回会员无标签列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("CRM-返回会员无标签列表数据")]
        ResEntity<List<ResConsumerMainModel>> GetResClerkConsumerLinkList(ReqConsumerModel data);

        /// <summary>
        /// APP-返回会员列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP-返回会员列表数据")]
        ResListEntity<List<ResConsumerMainModel>> GetConsumerMainList(ReqConsumerModel data);

        /// <summary>
        /// APP-返回会员信息
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP-返回会员信息")]
        ResEntity<ResConsumerMainModel> GetConsumerMainModel(ReqConsumerModel data);

        /// <summary>
        /// APP-编辑会员
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP-编辑会员")]
        ResEntity EditConsumerMainModel(ReqConsumerTagMainModel data);

        /// <summary>
        /// APP-统计顾问会员数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP-统计顾问会员数据")]
        ResEntity<ResStatisticConsumerModel> GetStatisticClerkConsumerModel(ReqConsumerModel data);

        /// <summary>
        /// 普通-返回优惠券活动列表数据
        /// </summary>
        /// <param name="data">查询语句（JSON）</param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-返回优惠券活动列表数据")]
        ResEntity<List<ActiveCouponConfigModel>> GetCouponMainConfigList(ReqActiveCouponModel data);

        /// <summary>
        /// 普通-领取优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-领取优惠卷")]
        ResEntity<List<ConsumerCouponConfigModel>> GetCustomerCouponConfigList(ReqCouponModel data);

        /// <summary>
        /// 领取优惠券
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("领取优惠券")]
        ResEntity GiveCouponsTask(ReqCouponConfigModel data);

        /// <summary>
        /// 使用优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("使用优惠卷")]
        ResEntity UseCouponTask(ReqCouponModel data);

        /// <summary>
        /// 回收优惠卷
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("回收优惠卷")]
        ResEntity RecoveryCoupon(ReqCouponModel data);

        /// <summary>
        /// 推广注册
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("推广注册")]
        ResEntity<List<ResExtensionReg>> FXExtensionReg(ReqExtensionReg data);

        /// <summary>
        /// 获取顾问列表
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取顾问列表")]
        ResEntity<List<ResCustomerClerkModel>> GetCustomerClerkList(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// APP-获取顾问信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP-获取顾问信息")]
        ResEntity<ResCustomerClerkModel> GetCustomerClerkModel(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 会员绑定顾问
        /// </summary>
        /// <param name="data"></param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("会员绑定顾问")]
        ResEntity SaveCustomerClerkLink(ReqCustomerClerkModel data);

        /// <summary>
        /// 普通-关联专属顾问
        /// </summary>
        /// <param name="data"></param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("普通-关联专属顾问")]
        ResEntity AddClerkConsumerLink(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 检查专属顾问关联状态
        /// </summary>
        /// <param name="data"></param>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("检查专属顾问关联状态")]
        ResValueEntity<int> CheckCustomerClerkConsumerLink(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// 添加顾问关联会员
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("添加顾问关联会员")]
        ResValueEntity<int> AddCustomerClerkConsumerLink(ReqClerkConsumerLinkModel data);

        /// <summary>
        /// APP客户反馈分类
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("APP客户反馈分类")]
        ResEntity<List<ResFeedbackCategoryList>> GetFeedbackCategoryList(ReqCommFeedbackModel data);

        /// <summary>
        /// 获取用户相对应的反馈记录
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取用户相对应的反馈记录")]
        ResEntity<List<ResFeedbackModel>> GetFeedbackModelList(ReqCommFeedbackModel data);

        /// <summary>
        /// 获取反馈详细信息
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取反馈详细信息")]
        ResEntity<ResFeedbackModel> GetFeedbackModel(ReqCommFeedbackModel data);

        /// <summary>
        /// 客户反馈-提交反馈
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("客户反馈-提交反馈")]
        ResEntity InsertFeedbackModel(ReqFeedbackModel data);

        /// <summary>
        /// 客户反馈-跟进反馈
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("客户反馈-跟进反馈")]
        ResEntity FollowFeedbackModel(ReqFeedbackFollowModel data);
    }
}
