using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 奖项/奖品/兑奖查询参数
    /// </summary>
    public partial class ReqAwardPrizeModel
    {
        /// <summary>
        /// One parameter type serves award, prize and redemption queries. Nullable ints can stay
        /// null, which differs from a real zero such as ProcessMark 0 (not redeemed).
        /// </summary>
        public string ActivityId { get; set; }
        public string CustomerId { get; set; }
        public string AwardId { get; set; }
        public string PrizeId { get; set; }
        /// <summary>
        /// 奖品类别
        /// </summary>
        public int? PrizeType { get; set; }
        /// <summary>
        /// 活动账户ID
        /// </summary>
        public string AccountId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 兑奖记录ID
        /// </summary>
        public string RedemptionLogId { get; set; }
        /// <summary>
        /// 兑奖码
        /// </summary>
        public string RedemptionNo { get; set; }
        /// <summary>
        /// 消费者微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 兑换状态（0未兑换 1已兑换）
        /// </summary>
        public int? ProcessMark { get; set; }
        /// <summary>
        /// 奖品状态（0待兑换 1已兑换 2已过期）
        /// </summary>
        public int? PrizeStatus { get; set; }
        /// <summary>
        /// Paging type from ToolEntity.Common; ReqQueryProducts uses the same type under the name
        /// Page.
        /// </summary>
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// 添加、修改奖项参数
    /// </summary>
    public class ReqActivityAwardsModel
    {
        /// <summary>
        /// A single award wrapper that carries both add and edit.
        /// </summary>
        public ResActivityAwardsModel ActivityAwardsModel { get; set; }
    }

    /// <summary>
    /// 奖品
    /// </summary>
    public partial class ResActivityPrizeModel
    {
        /// <summary>
        /// PrizeType 1 is a product and 11 to 13 are coupon, coupon group or third-party prizes;
        /// DataId points at the product or coupon.
        /// </summary>
        public string PrizeId { get; set; }
        /// <summary>
        /// 奖品编号
        /// </summary>
        public string PrizeNo { get; set; }
        public string CustomerId { get; set; }
        /// <summary>
        /// 奖品名称
        /// </summary>
        public string PrizeName { get; set; }
        /// <summary>
        /// 奖品类别（1商品 11优惠券 12优惠券组 13第三方外部平台）
        /// </summary>
        public int? PrizeType { get; set; }
        /// <summary>
        /// 关联数据ID（商品、优惠券）
        /// </summary>
        public string DataId { get; set; }
        public string CoverPicture { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public int? Stock { get; set; }
        public string Description { get; set; }
        public int? EnabledMark { get; set; }
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// 新增/修改/删除奖品参数
    /// </summary>
    public class ReqActivityPrizeModel
    {
        /// <summary>
        /// One wrapper is used for add, edit and delete alike.
        /// </summary>
        public ResActivityPrizeModel ActivityPrizeModel { get; set; }
    }

    /// <summary>
    /// 批量更新奖品参数
    /// </summary>
    public class ReqActivityPrizeList
    {
        /// <summary>
        /// The batch form is a list of full prize models, not ids only.
        /// </summary>
        public List<ResActivityPrizeModel> ActivityPrizeModels { get; set; }
    }

    /// <summary>
    /// 奖品核销/兑换基础信息
    /// </summary>
    public class ResAwardRedeemModel
    {
        /// <summary>
        /// 抽奖次数
        /// </summary>
        public int DrawCount { get; set; }
        /// <summary>
        /// 中奖数
        /// </summary>
        public int WinCount { get; set; }
        /// <summary>
        /// 已兑换数
        /// </summary>
        public int RedeemedCount { get; set; }
        /// <summary>
        /// 待兑换数
        /// </summary>
        public int UnRedeemedCount { get; set; }
        /// <summary>
        /// 已过期数
        /// </summary>
        public int ExpiredCount { get; set; }
    }
}
