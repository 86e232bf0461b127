using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResProductStockList
    {
        /// <summary>
        /// 内部编号
        /// </summary>
        public string InnerNumber { get; set; }

        /// <summary>
        /// 尺寸
        /// </summary>
        public string SizeStr { get; set; }
    }
}
