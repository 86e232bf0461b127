using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 新增、修改、移除标签，编辑客户（门店客户服务用到的字段）
    /// </summary>
    public partial class ReqConsumerTagMainModel
    {
        /// <summary>
        /// 显示标记
        /// </summary>
        public int? ShowMark { get; set; }
    }
}
