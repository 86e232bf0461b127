using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResCustomerPayCategoryModel
    {
        /// <summary>
        /// 收款类别
        /// </summary>
        public int? Category { get; set; }

        /// <summary>
        /// 银行类别
        /// </summary>
        public int? BankCategory { get; set; }

        /// <summary>
        /// 收款名称
        /// </summary>
        public string PayTitle { get; set; }

        /// <summary>
        /// 收款码图片
        /// </summary>
        public string PayImgUrl { get; set; }
    }
}
