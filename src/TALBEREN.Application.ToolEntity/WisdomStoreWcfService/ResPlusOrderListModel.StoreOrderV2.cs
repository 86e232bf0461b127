using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderListModel
    {
        /// <summary>
        /// OrderEntry
        /// </summary>
        public List<ResPlusOrderEntityModel> OrderEntry { get; set; }
        /// <summary>
        /// CommentMark
        /// </summary>
        public int CommentMark { get; set; }
        /// <summary>
        /// DistributionState
        /// </summary>
        public int DistributionState { get; set; }
        /// <summary>
        /// ExpressState
        /// </summary>
        public int ExpressState { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// OrderFrom
        /// </summary>
        public string OrderFrom { get; set; }
        /// <summary>
        /// TotalGoldWeight
        /// </summary>
        public double TotalGoldWeight { get; set; }
        /// <summary>
        /// TotalQuantity
        /// </summary>
        public double TotalQuantity { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public double EnabledMark { get; set; }
        /// <summary>
        /// Description
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// TotalSellPrice
        /// </summary>
        public double TotalSellPrice { get; set; }
        /// <summary>
        /// OrderMessage
        /// </summary>
        public string OrderMessage { get; set; }
        /// <summary>
        /// ConfirmDate
        /// </summary>
        public string ConfirmDate { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// OrderCategory
        /// </summary>
        public int OrderCategory { get; set; }
        /// <summary>
        /// TotalProfitPrice
        /// </summary>
        public double TotalProfitPrice { get; set; }
        /// <summary>
        /// TotalCouponPrice
        /// </summary>
        public decimal TotalCouponPrice { get; set; }
        /// <summary>
        /// CertificateCategoryId
        /// </summary>
        public string CertificateCategoryId { get; set; }
        /// <summary>
        /// CertificateId
        /// </summary>
        public string CertificateId { get; set; }
        /// <summary>
        /// ConversionOrderTime
        /// </summary>
        public string ConversionOrderTime { get; set; }
        /// <summary>
        /// PayMentOrderTime
        /// </summary>
        public string PayMentOrderTime { get; set; }
        /// <summary>
        /// ClerkConsumerModel
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }
    }
}
