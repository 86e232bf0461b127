using System;
using System.Collections.Generic;
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 浏览记录数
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
