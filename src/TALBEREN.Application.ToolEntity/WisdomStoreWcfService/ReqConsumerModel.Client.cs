using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户查询（门店客户服务用到的条件）
    /// </summary>
    public partial class ReqConsumerModel
    {
        /// <summary>
        /// 使用场景（1 打标签时，不含未标记）
        /// </summary>
        public int? WorkScene { get; set; }
    }
}
