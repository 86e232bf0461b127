using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSpecialCategoryData
    /// </summary>
    public partial class ResSpecialCategoryData
    {
        /// <summary>
        /// ResWinCategoryData
        /// </summary>
        public ResCategoryData ResWinCategoryData { get; set; }
        /// <summary>
        /// SpecialGrade
        /// </summary>
        public int? SpecialGrade { get; set; }
    }
}
