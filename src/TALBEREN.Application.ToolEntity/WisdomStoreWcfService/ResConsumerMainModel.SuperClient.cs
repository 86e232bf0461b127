using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者（门店客户服务用到的字段）
    /// </summary>
    public partial class ResConsumerMainModel
    {
        /// <summary>
        /// 显示的标签
        /// </summary>
        public List<NormalTag> ShowTagNames { get; set; }
    }
}
