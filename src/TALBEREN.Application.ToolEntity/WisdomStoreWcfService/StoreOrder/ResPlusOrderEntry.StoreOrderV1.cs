using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResPlusOrderEntry
    {
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 金价标识
        /// </summary>
        public string Tags { get; set; }

        /// <summary>
        /// 评价时间
        /// </summary>
        public string CommentDate { get; set; }

        /// <summary>
        /// 评价标识
        /// </summary>
        public int CommentMark { get; set; }

        /// <summary>
        /// 评价星级
        /// </summary>
        public int CommentStar { get; set; }

        /// <summary>
        /// 导购会员信息
        /// </summary>
        public ResClerkConsumerModel ClerkConsumerModel { get; set; }

        /// <summary>
        /// 工费合计
        /// </summary>
        public double? TotalWorkFee { get; set; }

        /// <summary>
        /// 证书费合计
        /// </summary>
        public double? TotalCertificatePrice { get; set; }
    }
}
