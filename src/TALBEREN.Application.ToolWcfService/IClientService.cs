/*
 * Declares the WCF contract for customer-facing settings: notices, skins and styles, channels,
 * ads, special topics, price systems and labor fees, business hours, roles and theme colors. Every
 * operation except DoWork is marked WebInvoke POST with a wrapped JSON request and a JSON
 * response. So the request body is one JSON object whose property names match the parameter names,
 * for example data or input, and parameterless operations need no properties. Results come back in
 * the ResEntity, ResListEntity or ResValueEntity wrappers.
 */
using TALBEREN.Application.ToolEntity;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using TALBEREN.Application.ToolService.WisdomStoreWcfService;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace TALBEREN.Application.ToolWcfService
{
    /// <summary>
    /// 客户公共部分服务：皮肤、频道、广告、公告、价格体系、营业时间
    /// </summary>
    [ServiceContract(Name = "IClientService", Namespace = "api.store.example")]
    public interface IClientService
    {
        /// <summary>
        /// 新增/编辑
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增/编辑")]
        ResEntity AddClientNotice(ReqClientNotice data);

        /// <summary>
        /// 修改皮肤关联
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改皮肤关联")]
        ResEntity<ResCommonAPPSkin> ChangeAPPSkin(AccountSearch data);

        /// <summary>
        /// 修改皮肤详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改皮肤详情")]
        ResEntity ChangeAPPSkinDetail(List<ResCommonAPPSkinDetail> data);

        /// <summary>
        /// 删除公共广告
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除公共广告")]
        ResEntity DeleteCommonAPPAD(ReqCommonAPPAD data);

        /// <summary>
        /// Takes nothing and returns nothing. It has no WebInvoke attribute, so it does not get the
        /// POST, wrapped-request and JSON settings declared on the other operations.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 编辑频道活动列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑频道活动列表")]
        ResEntity EditChannelDetailList(ReqChannelDetailModels data);

        /// <summary>
        /// 编辑频道详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑频道详情")]
        ResEntity EditChannelDetailModel(ReqChannelDetail data);

        /// <summary>
        /// 编辑首页斜格子区域样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("编辑首页斜格子区域样式")]
        ResEntity EditSpecialMainModel(ReqEditSpecialMainModel data);

        /// <summary>
        /// 获取皮肤样式列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取皮肤样式列表")]
        ResEntity<ResAPPSkinStyleOutput> GetAPPSkinStyleList();

        /// <summary>
        /// 获取我的页面皮肤存储编号
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取我的页面皮肤存储编号")]
        ResEntity<ResAPPSkinStyleModel> GetAPPSkinStyleModel(ReqAPPSkinStyle data);

        /// <summary>
        /// 前端微商城获取APP换肤样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("前端微商城获取APP换肤样式")]
        ResEntity<APPSkinStyleToCModel> GetAPPSkinStyleToC();

        /// <summary>
        /// 活动频道列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("活动频道列表")]
        ResEntity<List<ResActiveChannelModel>> GetActiveChannelList(ReqActiveChannelModel data);

        /// <summary>
        /// 获取全部皮肤
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取全部皮肤")]
        ResListEntity<List<ResCommonAPPSkin>> GetAllAPPSkins(AccountSearch data);

        /// <summary>
        /// 4）获取营业时间
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("4）获取营业时间")]
        ResEntity<BusinessHoursOutput> GetBusinessHours();

        /// <summary>
        /// 获取频道下详情表数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取频道下详情表数据")]
        ResEntity<List<ResChannelDetailModel>> GetChannelDetailList(ReqActiveChannelModel data);

        /// <summary>
        /// 获取商家商城公告
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取商家商城公告")]
        ResListEntity<List<ResClientNotice>> GetClientNotices(ReqPagingData data);

        /// <summary>
        /// 获取公共广告详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取公共广告详情")]
        ResEntity<ResCommonAPPADModel> GetCommonAPPADModel(ReqCommonAPPAD data);

        /// <summary>
        /// 获取客户当前皮肤
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户当前皮肤")]
        ResEntity<ResCommonAPPSkin> GetCustomerAPPSkin(ReqAPPSkinModel data);

        /// <summary>
        /// 菜单频道列表-key-value
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("菜单频道列表-key-value")]
        ResListEntity<List<ResCustomerRole>> GetCustomerChannelRoleList(ReqCustomerRole data);

        /// <summary>
        /// 菜单频道列表-String
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("菜单频道列表-String")]
        ResValueEntity<int> GetCustomerRoleMark(ReqCustomerRole data);

        /// <summary>
        /// 获取皮肤详情列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取皮肤详情列表")]
        ResListEntity<List<ResCommonAPPSkinDetail>> GetResAPPSkinDetail(ReqAPPSkinModel data);

        /// <summary>
        /// 获取内容详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取内容详情")]
        ResEntity<ResActivityContentMain> GetResActivityContentMain(AccountSearch data);

        /// <summary>
        /// 获取客户价格体系
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户价格体系")]
        ResListEntity<List<ResClientSaleRate>> GetResClientSaleRate(ReqClientSaleRate data);

        /// <summary>
        /// 获取客户工费列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取客户工费列表")]
        ResListEntity<List<ResClientSaleRateAddFee>> GetResClientSaleRateAddFee(ReqSaleRateAddFeeInfo data);

        /// <summary>
        /// 获取公共广告列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取公共广告列表")]
        ResListEntity<List<ResCommonAPPAD>> GetResCommonAPPAD(ReqCommonAPPADList data);

        /// <summary>
        /// 菜单频道列表-key-value
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("菜单频道列表-key-value")]
        ResListEntity<List<ResCustomerRole>> GetResCustomerRoleList(ReqCustomerRole data);

        /// <summary>
        /// 获取专题详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题详情")]
        ResEntity<ResSpecialMainFatModel> GetSpecialMainFatModel(ReqSpecialMainModel data);

        /// <summary>
        /// 获取专题列表(数据分类不为空以数据分类为准，否则展示不分数据分类都配置了的专题)
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题列表(数据分类不为空以数据分类为准，否则展示不分数据分类都配置了的专题)")]
        ResEntity<List<ResSpecialMainFatModel>> GetSpecialMainFatModelList(ReqSpecialMainModel data);

        /// <summary>
        /// 获取预约门店列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取预约门店列表")]
        ResEntity GetSpecialMainFatModelListApi();

        /// <summary>
        /// 实体
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("实体")]
        ResEntity<ResSpecialMainModel> GetSpecialMainModel(ReqSpecialMainModel data);

        /// <summary>
        /// 列表数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("列表数据")]
        ResEntity<List<ResSpecialMainFatModel>> GetSpecialMainModelList(ReqSpecialMainModel data);

        /// <summary>
        /// 获取专题数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题数据")]
        ResEntity<ResSpecialStaticMainFatModel> GetSpecialStaticMainFatModel(ReqSpecialMainModel data);

        /// <summary>
        /// 获取创意活动模板列表数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取创意活动模板列表数据")]
        ResEntity<List<ResSpecialStaticMainModel>> GetSpecialStaticMainList(ReqSpecialMainModel data);

        /// <summary>
        /// 创意活动模板:实体
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("创意活动模板:实体")]
        ResEntity<ResSpecialStaticMainModel> GetSpecialStaticMainModel(ReqSpecialMainModel data);

        /// <summary>
        /// 获取专题详情风格数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题详情风格数据")]
        ResEntity<List<ResSpecialStyleDetailsModel>> GetSpecialStyleDetailsModelList(ReqSpecialMainModel data);

        /// <summary>
        /// 获取通用活动接口地址参数列表数据
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取通用活动接口地址参数列表数据")]
        ResEntity<List<ResSpecialStyleMainModel>> GetSpecialStyleMainModelList(ReqSpecialMainModel data);

        /// <summary>
        /// 主题颜色
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("主题颜色")]
        ResEntity<ThemeColorOutput> GetThemeColorList();

        /// <summary>
        /// 恢复默认
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("恢复默认")]
        ResValueEntity<bool> RecoveryDefault(ReqRecoveryDefault data);

        /// <summary>
        /// 保存样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存样式")]
        ResValueEntity<bool> SaveAPPSkinStyle(ReqSaveAPPSkinStyle data);

        /// <summary>
        /// 保存公共广告
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存公共广告")]
        ResEntity SaveCommonAPPADModel(ReqCommonAPPADModel data);

        /// <summary>
        /// 3）设置营业时间
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("3）设置营业时间")]
        ResValueEntity<bool> SetBusinessHours(SetBusinessHoursInput input);

        /// <summary>
        /// 设置默认皮肤
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("设置默认皮肤")]
        ResEntity<ResCommonAPPSkin> SetDefaultAPPSkin(AccountSearch data);

        /// <summary>
        /// 门店广告详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("门店广告详情")]
        ResEntity<ResShopAdDetailModel> ShopAdDetail(ReqShopAdDetail data);

        /// <summary>
        /// 恢复默认
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("恢复默认")]
        ResValueEntity<string> ShopTipsRecoveryDefault();

        /// <summary>
        /// 删除商家商城公告
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除商家商城公告")]
        ResEntity StateInvalidNotice(AccountSearch data);

        /// <summary>
        /// 修改皮肤
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改皮肤")]
        ResEntity<ResCommonAPPSkin> UpdateAPPSkin(ReqCommonAPPSkin data);

        /// <summary>
        /// 更改使用样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("更改使用样式")]
        ResValueEntity<bool> UpdateAPPSkinStyle(ReqUpdateAPPSkinStyle data);

        /// <summary>
        /// 修改价格体系（金价配置列表）
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改价格体系（金价配置列表）")]
        ResEntity UpdateClientSaleRate(ReqClientSaleRateList data);

        /// <summary>
        /// 工费修改
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("工费修改")]
        ResEntity UpdateClientSaleRateAddFee(ReqClientSaleRateAddFee data);

        /// <summary>
        /// 平台-配置-权限控制-修改角色详情状态
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("平台-配置-权限控制-修改角色详情状态")]
        ResEntity UpdateCustomerRole(ReqCustomerRole data);

        /// <summary>
        /// 更改主题颜色
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("更改主题颜色")]
        ResValueEntity<bool> UpdateThemeColor(ReqUpdateThemeColor data);
    }
}
