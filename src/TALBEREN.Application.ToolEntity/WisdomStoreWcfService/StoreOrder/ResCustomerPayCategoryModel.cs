using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户店铺收款方式
    /// </summary>
    public partial class ResCustomerPayCategoryModel
    {
        /// <summary>
        /// 收款方式ID
        /// </summary>
        public string CustomerShopPayCategoryId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 收款方式名称
        /// </summary>
        public string PayCategoryName { get; set; }
        /// <summary>
        /// 收款方式类别
        /// </summary>
        public int? PayCategory { get; set; }
        /// <summary>
        /// 收款账号
        /// </summary>
        public string PayAccount { get; set; }
        /// <summary>
        /// 收款码
        /// </summary>
        public string PayQrCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
