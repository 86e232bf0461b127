using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// 上级客户ID
        /// </summary>
        public string ParentCustomerId { get; set; }

        /// <summary>
        /// 省
        /// </summary>
        public string AcceptProvince { get; set; }

        /// <summary>
        /// 市
        /// </summary>
        public string AcceptCity { get; set; }

        /// <summary>
        /// 区县
        /// </summary>
        public string AcceptCounty { get; set; }

        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }

        /// <summary>
        /// 订单留言
        /// </summary>
        public string OrderMessage { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public string GoldTag { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public decimal? GoldPrice { get; set; }

        /// <summary>
        /// 总件数
        /// </summary>
        public int? TotalQuantity { get; set; }

        /// <summary>
        /// 总金重
        /// </summary>
        public decimal? TotalGoldWeight { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal? TotalSellPrice { get; set; }

        /// <summary>
        /// 成本合计
        /// </summary>
        public decimal? TotalCostPrice { get; set; }

        /// <summary>
        /// 邮费
        /// </summary>
        public decimal? ShopAddFee { get; set; }

        /// <summary>
        /// 配送状态
        /// </summary>
        public int? DistributionState { get; set; }

        /// <summary>
        /// 评价状态
        /// </summary>
        public int? CommentState { get; set; }

        /// <summary>
        /// 评价星级
        /// </summary>
        public int? CommentStar { get; set; }

        /// <summary>
        /// 评价时间
        /// </summary>
        public DateTime? CommentDate { get; set; }

        /// <summary>
        /// 确认时间
        /// </summary>
        public DateTime? ConfirmDate { get; set; }

        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
    }
}
