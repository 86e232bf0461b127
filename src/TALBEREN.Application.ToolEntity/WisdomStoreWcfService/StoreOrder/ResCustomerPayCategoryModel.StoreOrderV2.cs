using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResCustomerPayCategoryModel
    {
        /// <summary>
        /// Category
        /// </summary>
        public int Category { get; set; }
        /// <summary>
        /// PayImgUrl
        /// </summary>
        public string PayImgUrl { get; set; }
        /// <summary>
        /// PayTitle
        /// </summary>
        public string PayTitle { get; set; }
        /// <summary>
        /// BankCategory
        /// </summary>
        public int BankCategory { get; set; }
    }
}
