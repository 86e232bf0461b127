using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderEntry
    {
        /// <summary>
        /// ClerkConsumerModel
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string Tags { get; set; }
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
        /// TotalWorkFee
        /// </summary>
        public double TotalWorkFee { get; set; }
        /// <summary>
        /// TotalCertificatePrice
        /// </summary>
        public double TotalCertificatePrice { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
    }
}
