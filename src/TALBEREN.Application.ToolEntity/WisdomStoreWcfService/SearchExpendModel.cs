using System.Collections.Generic;
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 搜索扩展条件
    /// </summary>
    public partial class SearchExpendModel
    {
        /// <summary>
        /// 神话会员标识
        /// </summary>
        public bool Four9ToThree9Mark { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
