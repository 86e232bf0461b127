using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 抽奖活动查询参数
    /// </summary>
    public partial class ReqRaffleActivityModel
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 消费者微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 访问者ID（活动账户）
        /// </summary>
        public string VisitId { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 上线标志
        /// </summary>
        public int? OnLineMark { get; set; }
        /// <summary>
        /// 系统任务标志
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 任务ID
        /// </summary>
        public string TaskId { get; set; }
        /// <summary>
        /// 任务编号
        /// </summary>
        public string TaskNo { get; set; }
        /// <summary>
        /// 奖品ID（逗号分隔）
        /// </summary>
        public string PrizeIds { get; set; }
        /// <summary>
        /// 核销权限配置ID
        /// </summary>
        public string VerifyClerkConfigId { get; set; }
        /// <summary>
        /// 关键字（活动主题）
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// 抽奖活动
    /// </summary>
    public partial class ResRaffleActivityModel
    {
        /// <summary>
        /// Dates on this model are strings, while CreateDate is a nullable DateTime, so the two
        /// kinds of field need different parsing and comparison.
        /// </summary>
        public string ActivityId { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动主题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }
        /// <summary>
        /// 活动开始时间
        /// </summary>
        public string StartDate { get; set; }
        /// <summary>
        /// 活动结束时间
        /// </summary>
        public string EndDate { get; set; }
        /// <summary>
        /// 兑奖结束时间
        /// </summary>
        public string RedemptionEndDate { get; set; }
        /// <summary>
        /// 抽奖入口图片
        /// </summary>
        public string DrawEntry { get; set; }
        /// <summary>
        /// 奖项样式
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// 活动分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// Both marks are nullable, so a record that omits a flag keeps null rather than reading as
        /// 0; the same int? flags act as optional filters in ReqRaffleActivityModel.
        /// </summary>
        public int? OnLineMark { get; set; }
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 活动说明
        /// </summary>
        public string Description { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// 抽奖活动详情（活动、奖项、任务）
    /// </summary>
    public partial class ResRaffleActivityFatModel
    {
        /// <summary>
        /// None of the three members has an initializer, so each stays null until assigned; check
        /// for null before iterating the award or task lists.
        /// </summary>
        public ResRaffleActivityModel RaffleActivityModel { get; set; }
        public List<ResActivityAwardsModel> ActivityAwardsModels { get; set; }
        public List<ResActivityTaskModel> ActivityTaskModels { get; set; }
    }

    /// <summary>
    /// 保存活动详情参数
    /// </summary>
    public class ReqRaffleActivityFatModel
    {
        /// <summary>
        /// The save request wraps the same type that the detail query returns, so activity, awards
        /// and tasks travel together in one shape.
        /// </summary>
        public ResRaffleActivityFatModel ResRaffleActivityFatModel { get; set; }
    }

    /// <summary>
    /// 新增/修改抽奖活动参数
    /// </summary>
    public class ReqRaffleActivityMainModel
    {
        /// <summary>
        /// This request carries only the activity record; award and task lists are not part of it.
        /// </summary>
        public ResRaffleActivityModel RaffleActivityModel { get; set; }
    }

    /// <summary>
    /// 活动账户
    /// </summary>
    public partial class ResActiveAccountModel
    {
        /// <summary>
        /// GoldScore is a decimal and Integral an int, so they are separate balances and neither
        /// converts to the other here.
        /// </summary>
        public string AccountId { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// 账户类别（1现享 2会员）
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// VisitId matches the VisitId filter in ReqRaffleActivityModel.
        /// </summary>
        public string VisitId { get; set; }
        public string NickName { get; set; }
        public string Mobile { get; set; }
        public int? EnabledMark { get; set; }
        public decimal? GoldScore { get; set; }
        public int? Integral { get; set; }
        public DateTime? CreateDate { get; set; }
    }
}
