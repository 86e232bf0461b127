using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专区产品类别
    /// </summary>
    public partial class ResSpecialCategoryData
    {
        /// <summary>
        /// 类别
        /// </summary>
        public ResCategoryData ResWinCategoryData { get; set; }

        /// <summary>
        /// SpecialGrade
        /// </summary>
        public int? SpecialGrade { get; set; }
    }
}
