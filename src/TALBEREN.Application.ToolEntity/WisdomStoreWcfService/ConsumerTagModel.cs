using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者标签条件
    /// </summary>
    public partial class ConsumerTagModel
    {
        /// <summary>
        /// Type
        /// </summary>
        public int? Type { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public List<TagModel> Tags { get; set; }
    }
}
