using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专区产品类别
    /// </summary>
    public class ResSpecialCategoryData
    {
        /// <summary>
        /// 类别
        /// </summary>
        public ResCategoryData ResWinCategoryData { get; set; }

        /// <summary>
        /// 专区级别
        /// </summary>
        public int SpecialGrade { get; set; }
    }
}
