using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderListModel
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 订单类别
        /// </summary>
        public int OrderCategory { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        public string OrderFrom { get; set; }

        /// <summary>
        /// 订单留言
        /// </summary>
        public string OrderMessage { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// 评价标识
        /// </summary>
        public int CommentMark { get; set; }

        /// <summary>
        /// 确认时间
        /// </summary>
        public string ConfirmDate { get; set; }

        /// <summary>
        /// 配送状态
        /// </summary>
        public int DistributionState { get; set; }

        /// <summary>
        /// 有效标识
        /// </summary>
        public double EnabledMark { get; set; }

        /// <summary>
        /// 发货状态
        /// </summary>
        public int ExpressState { get; set; }

        /// <summary>
        /// 金价
        /// </summary>
        public double GoldPrice { get; set; }

        /// <summary>
        /// 总金重
        /// </summary>
        public double TotalGoldWeight { get; set; }

        /// <summary>
        /// 总件数
        /// </summary>
        public double TotalQuantity { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public double TotalSellPrice { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        public decimal TotalCouponPrice { get; set; }

        /// <summary>
        /// 利润
        /// </summary>
        public double TotalProfitPrice { get; set; }

        /// <summary>
        /// 证书ID
        /// </summary>
        public string CertificateId { get; set; }

        /// <summary>
        /// 证书类别ID
        /// </summary>
        public string CertificateCategoryId { get; set; }

        /// <summary>
        /// 导购会员信息
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }

        /// <summary>
        /// 订单明细（前三条）
        /// </summary>
        public List<ResPlusOrderEntityModel> OrderEntry { get; set; }

        /// <summary>
        /// 转单提示
        /// </summary>
        public string ConversionOrderTime { get; set; }

        /// <summary>
        /// 付款提示
        /// </summary>
        public string PayMentOrderTime { get; set; }
    }
}
