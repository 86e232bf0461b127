using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员标签条件
    /// </summary>
    public partial class ConsumerTagModel
    {
        /// <summary>
        /// 1=包含 2=排除
        /// </summary>
        public int Type { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public List<TagModel> Tags { get; set; }
    }
}
