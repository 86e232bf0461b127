using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 首页品类请求
    /// </summary>
    public partial class ReqInlayCategory
    {
        /// <summary>
        /// 数据类型
        /// </summary>
        public int? DataType { get; set; }

        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
