/*
 * Declares the WCF contract for activity operations: raffles with their prizes, awards and tasks,
 * prize redemption and clerk verification, self-built activities, topic pages and activity product
 * configuration. Every operation except DoWork is an HTTP POST whose request and response bodies
 * are JSON. The request body style is wrapped, so a client sends a JSON object keyed by the
 * parameter name, such as {"data": {...}}, and renaming a parameter breaks existing callers.
 * Responses are not wrapped. Results come back in ResEntity, ResValueEntity or ResListEntity
 * envelopes.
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
    /// 活动服务：抽奖活动、奖品、奖项、任务、兑奖、自建活动与专题页
    /// </summary>
    [ServiceContract(Name = "IActivityService", Namespace = "api.store.example")]
    public interface IActivityService
    {
        /// <summary>
        /// 新增活动产品配置
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增活动产品配置")]
        ResEntity<List<ProductConfigInfo>> AddProductConfig(List<ReqAddProductConfig> data);

        /// <summary>
        /// 新增-修改活动抽奖
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增-修改活动抽奖")]
        ResValueEntity<string> AddRaffleActivityModel(ReqRaffleActivityMainModel data);

        /// <summary>
        /// 删除、撤销 奖品，根据ID
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除、撤销 奖品，根据ID")]
        ResEntity DeleteActivityPrizeModel(ReqActivityPrizeModel data);

        /// <summary>
        /// 删除自建活动
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除自建活动")]
        ResValueEntity<bool> DeleteCustomActivity(ReqDeleteCustomActivity data);

        /// <summary>
        /// 删除活动产品配置
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除活动产品配置")]
        ResEntity DeleteProductConfig(ReqDeleteProductConfig data);

        /// <summary>
        /// 删除活动专题模块
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("删除活动专题模块")]
        ResEntity DeleteSpecialMainModel(ReqDeleteSpecialMainModel data);

        /// <summary>
        /// Has no WebInvoke attribute, so unlike the rest of the contract it declares no POST
        /// method, JSON formats or wrapped body. It takes no input, and because IsOneWay keeps its
        /// default it is still request-reply even though it returns void.
        /// </summary>
        [OperationContract]
        void DoWork();

        /// <summary>
        /// 保存活动扩展表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存活动扩展表")]
        ResValueEntity<bool> EditChannelDetailsExpand(ReqChannelDetailsExpand data);

        /// <summary>
        /// 新增/修改活动专题模块
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增/修改活动专题模块")]
        ResEntity<ResEditSpecialMainModel> EditSpecialMainModel(ReqEditSpecialMainModel data);

        /// <summary>
        /// 获取活动奖项列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动奖项列表")]
        ResEntity<List<ResActivityAwardsModel>> GetActivityAwardsList(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取活动奖项对象详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动奖项对象详情")]
        ResEntity<ResActivityAwardsModel> GetActivityAwardsModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取中奖列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取中奖列表")]
        ResEntity<List<ResConsumerMainModel>> GetActivityConsumerList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取奖品池列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取奖品池列表")]
        ResEntity<List<ResActivityPrizeModel>> GetActivityPrizeList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取奖品详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取奖品详情")]
        ResEntity<ResActivityPrizeModel> GetActivityPrizeModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取活动任务列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动任务列表")]
        ResEntity<List<ResActivityTaskModel>> GetActivityTaskList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取活动任务对象详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动任务对象详情")]
        ResEntity<ResActivityTaskModel> GetActivityTaskModel(ReqRaffleActivityModel data);

        /// <summary>
        /// Clerk+Customer
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("Clerk+Customer")]
        ResEntity<List<ResCustomerRedemptionModel>> GetClerkRedemptionLogList(ReqAwardPrizeModel data);

        /// <summary>
        /// 售货员查询兑奖码详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("售货员查询兑奖码详情")]
        ResEntity<ResCustomerRedemptionModel> GetClerkRedemptionModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取活动通用样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动通用样式")]
        ResEntity<List<ResCommonStyleParam>> GetCommonStyleParam(ReqCommonStyleParam data);

        /// <summary>
        /// 消费者中奖记录
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("消费者中奖记录")]
        ResEntity<List<ResCustomerRedemptionModel>> GetConsumerRedemptionLogList(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取消费者中奖
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取消费者中奖")]
        ResEntity<ResConsumerRedemptionModel> GetConsumerRedemptionModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取消费者任务列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取消费者任务列表")]
        ResEntity<List<ResActivityTaskModel>> GetConsumserActivityTaskList(ReqRaffleActivityModel data);

        /// <summary>
        /// 活动获取抽奖入口图片
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("活动获取抽奖入口图片")]
        ResValueEntity<string> GetCurrRaffleActivityDrawEntry(ReqRaffleActivityModel data);

        /// <summary>
        /// 多活动获取小程序/公众号/APP当前的活动（提供上层专用获取接口）
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("多活动获取小程序/公众号/APP当前的活动（提供上层专用获取接口）")]
        ResEntity<ResRaffleActivityFatModel> GetCurrRaffleActivityFatModel(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取自建活动详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取自建活动详情")]
        ResEntity<CustomActivityModel> GetCustomActivity(ReqQuCustomActivity data);

        /// <summary>
        /// 获取个性化活动列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取个性化活动列表")]
        ResEntity<List<CustomActivityModel>> GetCustomActivityList(ReqQuCustomActivity data);

        /// <summary>
        /// 获取个性化活动配置可用样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取个性化活动配置可用样式")]
        ResEntity<List<CustomActivityStyleModel>> GetCustomActivityStyle(ReqCustomActivityStyle data);

        /// <summary>
        /// 可用抽奖次数
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("可用抽奖次数")]
        ResValueEntity<int> GetDrawsNum(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取经过奖品配置筛选的奖品
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取经过奖品配置筛选的奖品")]
        ResEntity<List<ResActivityPrizeModel>> GetFilteredPrizes(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取新人价主题样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取新人价主题样式")]
        ResEntity<ResLimitActivityFatModel> GetLimitActivityFatModel(ReqSpecialMainModel data);

        /// <summary>
        /// 活动详情
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("活动详情")]
        ResEntity<ResRaffleActivityFatModel> GetRaffleActivityFatModel(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取抽奖活动-分页应用
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取抽奖活动-分页应用")]
        ResEntity<List<ResRaffleActivityModel>> GetRaffleActivityModelList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取兑换记录列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取兑换记录列表")]
        ResEntity<List<ResCustomerRedemptionModel>> GetRedemptionLogList(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取兑换记录
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取兑换记录")]
        ResEntity<ResCustomerRedemptionModel> GetRedemptionLogModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 转盘抽奖获取活动剩余概率
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("转盘抽奖获取活动剩余概率")]
        ResValueEntity<decimal> GetRemainingProbability(ReqAwardPrizeModel data);

        /// <summary>
        /// 获取奖品核销/兑换基础信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取奖品核销/兑换基础信息")]
        ResEntity<ResAwardRedeemModel> GetResAwardRedeemModel(ReqAwardPrizeModel data);

        /// <summary>
        /// 大屏扣费抽奖信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("大屏扣费抽奖信息")]
        ResEntity<ResStoreRaffleActivityModel> GetResStoreRaffleActivityModel(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取 核销权限配置 列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取 核销权限配置 列表")]
        ResEntity<List<ResVerifyClerkConfigModel>> GetVerifyClerkConfigList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取 核销权限配置 实体
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取 核销权限配置 实体")]
        ResEntity<ResVerifyClerkConfigModel> GetVerifyClerkConfigModel(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取 核销人员 列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取 核销人员 列表")]
        ResEntity<List<ResVerifyClerkModel>> GetVerifyClerkList(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取是否核销员权限
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取是否核销员权限")]
        ResValueEntity<int> GetVerifyClerkMark(ReqRaffleActivityModel data);

        /// <summary>
        /// 新增自建活动信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增自建活动信息")]
        ResValueEntity<bool> InsertCustomActivity(ReqCrCustomActivity data);

        /// <summary>
        /// app是否显示分享活动
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("app是否显示分享活动")]
        ResValueEntity<bool> IsExistActivity();

        /// <summary>
        /// 活动是否开启
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("活动是否开启")]
        ResEntity<List<ResSpecialMainModelInfo>> IsExistLimitEvent();

        /// <summary>
        /// 消费者参与奖池抽奖
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("消费者参与奖池抽奖")]
        ResEntity<string> ParticipateActivity(ReqRaffleActivityModel data);

        /// <summary>
        /// 获取活动产品配置列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动产品配置列表")]
        ResEntity<List<ProductConfigInfo>> QueryProductConfig(ReqQueryProductConfig data);

        /// <summary>
        /// 专属活动专享产品
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("专属活动专享产品")]
        ResEntity<ResQueryProductListToc> QueryProductListToc(ReqQueryProductListToc data);

        /// <summary>
        /// 获取活动产品列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取活动产品列表")]
        ResListEntity<List<ResProductList>> QueryProducts(ReqQueryProducts data);

        /// <summary>
        /// 获取专题页面模型配置项
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题页面模型配置项")]
        ResEntity<ResSpecialMainModelInfo> QureySpecialMainModelInfo(ReqQureySpecialMainModelInfo data);

        /// <summary>
        /// 获取专题分页列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("获取专题分页列表")]
        ResEntity<List<ResSpecialMainModelInfo>> QureySpecialMainModelList(ReqQureySpecialMainModelList data);

        /// <summary>
        /// 售货员兑换
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("售货员兑换")]
        ResEntity RedeemPrize(ReqAwardPrizeModel data);

        /// <summary>
        /// 恢复默认
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("恢复默认")]
        ResValueEntity<bool> RestoreDefault(ReqCommonStyleParam data);

        /// <summary>
        /// 保存 核销权限配置 实体
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存 核销权限配置 实体")]
        ResEntity SaveVerifyClerkConfig(ReqVerifyClerkConfigModel data);

        /// <summary>
        /// 批量保存核销权限配置列表
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("批量保存核销权限配置列表")]
        ResEntity SaveVerifyClerkConfigList(ReqVerifyClerkConfigModel data);

        /// <summary>
        /// 切换自建活动背景样式
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("切换自建活动背景样式")]
        ResValueEntity<bool> SwitchingActivity();

        /// <summary>
        /// 添加、修改 活动奖项
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("添加、修改 活动奖项")]
        ResEntity UpdateActivityAwardsModel(ReqActivityAwardsModel data);

        /// <summary>
        /// 批量更新活动奖品信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("批量更新活动奖品信息")]
        ResEntity UpdateActivityPrizeList(ReqActivityPrizeList data);

        /// <summary>
        /// 新增/修改奖品
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增/修改奖品")]
        ResEntity UpdateActivityPrizeModel(ReqActivityPrizeModel data);

        /// <summary>
        /// 新增或修改活动任务信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("新增或修改活动任务信息")]
        ResEntity UpdateActivityTaskModel(ReqActivityTaskModel data);

        /// <summary>
        /// 修改自建活动信息
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("修改自建活动信息")]
        ResValueEntity<bool> UpdateCustomActivity(ReqUpCustomActivity data);

        /// <summary>
        /// 保存活动信息（新增/修改）
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "POST", BodyStyle = WebMessageBodyStyle.WrappedRequest, RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        [Description("保存活动信息（新增/修改）")]
        ResEntity UpdateRaffleActivityFatModel(ReqRaffleActivityFatModel data);
    }
}
