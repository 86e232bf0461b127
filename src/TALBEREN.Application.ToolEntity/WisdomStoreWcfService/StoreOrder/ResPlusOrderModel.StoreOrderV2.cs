using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderModel
    {
        /// <summary>
        /// TotalProfitPrice
        /// </summary>
        public double TotalProfitPrice { get; set; }
        /// <summary>
        /// TotalCouponPrice
        /// </summary>
        public decimal TotalCouponPrice { get; set; }
        /// <summary>
        /// OrderState
        /// </summary>
        public int OrderState { get; set; }
        /// <summary>
        /// PaymentState
        /// </summary>
        public int PaymentState { get; set; }
        /// <summary>
        /// OrderStateKey
        /// </summary>
        public string OrderStateKey { get; set; }
        /// <summary>
        /// OrderStateName
        /// </summary>
        public string OrderStateName { get; set; }
        /// <summary>
        /// OrderEntry
        /// </summary>
        public List<PlusOrderEntry> OrderEntry { get; set; }
        /// <summary>
        /// Accept
        /// </summary>
        public OutAccept Accept { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// OrderCategory
        /// </summary>
        public int? OrderCategory { get; set; }
        /// <summary>
        /// CommentDate
        /// </summary>
        public string CommentDate { get; set; }
        /// <summary>
        /// CommentMark
        /// </summary>
        public int CommentMark { get; set; }
        /// <summary>
        /// CommentStar
        /// </summary>
        public int CommentStar { get; set; }
        /// <summary>
        /// OrderFrom
        /// </summary>
        public string OrderFrom { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// TotalWorkFee
        /// </summary>
        public double TotalWorkFee { get; set; }
        /// <summary>
        /// TotalCertificatePrice
        /// </summary>
        public double TotalCertificatePrice { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public double GoldPrice { get; set; }
        /// <summary>
        /// PLUSGoldPrice
        /// </summary>
        public double PLUSGoldPrice { get; set; }
        /// <summary>
        /// CertificateCategoryId
        /// </summary>
        public string CertificateCategoryId { get; set; }
        /// <summary>
        /// CertificateId
        /// </summary>
        public string CertificateId { get; set; }
        /// <summary>
        /// OrderCloseTime
        /// </summary>
        public double OrderCloseTime { get; set; }
        /// <summary>
        /// OrderCloseMark
        /// </summary>
        public int OrderCloseMark { get; set; }
        /// <summary>
        /// OrderCloseStartTime
        /// </summary>
        public string OrderCloseStartTime { get; set; }
        /// <summary>
        /// OrderCloseEndTime
        /// </summary>
        public string OrderCloseEndTime { get; set; }
        /// <summary>
        /// ConversionOrderTime
        /// </summary>
        public string ConversionOrderTime { get; set; }
        /// <summary>
        /// PayMentOrderTime
        /// </summary>
        public string PayMentOrderTime { get; set; }
        /// <summary>
        /// ExpressState
        /// </summary>
        public int ExpressState { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int EnabledMark { get; set; }
        /// <summary>
        /// ClerkConsumerModel
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }
    }
}
