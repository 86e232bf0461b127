using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResBrowseModel
    /// </summary>
    public partial class ResBrowseModel
    {
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// RowCnt
        /// </summary>
        public int? RowCnt { get; set; }
    }
}
