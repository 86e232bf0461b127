using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientOrderTocEntity
    {
        /// <summary>
        /// ParentCustomerId
        /// </summary>
        public string ParentCustomerId { get; set; }
        /// <summary>
        /// AcceptCity
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// AcceptCounty
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// AcceptProvince
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// AcceptStreet
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// CreateUserId
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// CreateUserName
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// TotalCostPrice
        /// </summary>
        public decimal? TotalCostPrice { get; set; }
        /// <summary>
        /// TotalSellPrice
        /// </summary>
        public decimal? TotalSellPrice { get; set; }
        /// <summary>
        /// CommentDate
        /// </summary>
        public DateTime? CommentDate { get; set; }
        /// <summary>
        /// CommentState
        /// </summary>
        public int? CommentState { get; set; }
        /// <summary>
        /// CommentStar
        /// </summary>
        public int? CommentStar { get; set; }
        /// <summary>
        /// ShopAddFee
        /// </summary>
        public decimal? ShopAddFee { get; set; }
        /// <summary>
        /// GoldTag
        /// </summary>
        public string GoldTag { get; set; }
        /// <summary>
        /// DistributionState
        /// </summary>
        public int? DistributionState { get; set; }
        /// <summary>
        /// GoldPrice
        /// </summary>
        public decimal? GoldPrice { get; set; }
        /// <summary>
        /// TotalGoldWeight
        /// </summary>
        public decimal? TotalGoldWeight { get; set; }
        /// <summary>
        /// TotalQuantity
        /// </summary>
        public decimal? TotalQuantity { get; set; }
        /// <summary>
        /// OrderMessage
        /// </summary>
        public string OrderMessage { get; set; }
        /// <summary>
        /// ConfirmDate
        /// </summary>
        public DateTime? ConfirmDate { get; set; }
        /// <summary>
        /// PLUSGoldPrice
        /// </summary>
        public decimal? PLUSGoldPrice { get; set; }
    }
}
