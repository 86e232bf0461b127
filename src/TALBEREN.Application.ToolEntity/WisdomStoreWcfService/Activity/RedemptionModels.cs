/*
 * Data shapes for prize redemption: ResCustomerRedemptionModel is one redemption record linking a
 * customer, activity, account, award and prize, and ResConsumerRedemptionModel pairs such a record
 * with the ResAddressInfo of the store where the prize is claimed. The types hold no logic; values
 * are only set and read.
 */
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 兑奖记录
    /// </summary>
    public class ResCustomerRedemptionModel
    {
        /// <summary>
        /// Key of the record itself; RedemptionNo below is the separate redemption code tied to the
        /// win.
        /// </summary>
        public string RedemptionLogId { get; set; }
        /// <summary>
        /// 兑奖码
        /// </summary>
        public string RedemptionNo { get; set; }
        /// <summary>
        /// 活动主题
        /// </summary>
        public string Title { get; set; }
        public string AwardTitle { get; set; }
        public string CustomerId { get; set; }
        public string ActivityId { get; set; }
        public string AccountId { get; set; }
        public string AwardId { get; set; }
        public string PrizeId { get; set; }
        public int? PrizeType { get; set; }
        public string CoverPicture { get; set; }
        public int? Quantity { get; set; }
        /// <summary>
        /// 兑换状态（0未兑换 1已兑换）
        /// </summary>
        public int? ProcessMark { get; set; }
        /// <summary>
        /// 奖品状态（0待兑换 1已兑换 2已过期）
        /// </summary>
        public int PrizeStatus { get; set; }
        /// <summary>
        /// Unlike PrizeStatus above, which is a plain int and so reads 0 (awaiting redemption) when
        /// never set, EnabledMark and the other marks are nullable, so null means not supplied
        /// rather than 0.
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 兑奖结束时间
        /// </summary>
        public string RedemptionEndDate { get; set; }
        /// <summary>
        /// 核销顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 中奖人昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// Winner's phone, next to NickName; the claiming store's contact phone is
        /// AddressInfo.Mobile in ResConsumerRedemptionModel.
        /// </summary>
        public string Mobile { get; set; }
        public DateTime? CreateDate { get; set; }
        public DateTime? ModifyDate { get; set; }
    }

    /// <summary>
    /// 消费者中奖详情
    /// </summary>
    public class ResConsumerRedemptionModel
    {
        public ResCustomerRedemptionModel RedemptionLogModel { get; set; }
        public ResAddressInfo AddressInfo { get; set; }
    }

    /// <summary>
    /// 领奖门店地址
    /// </summary>
    public class ResAddressInfo
    {
        public string Nickname { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string Address { get; set; }
        public string Contact { get; set; }
        public string Mobile { get; set; }
    }
}
