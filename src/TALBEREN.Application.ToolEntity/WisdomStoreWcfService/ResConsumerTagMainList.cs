using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店标签（带人数）
    /// </summary>
    public class ResConsumerTagMainList
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public string ConsumerTagMainId { get; set; }

        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagMainName { get; set; }

        /// <summary>
        /// 显示标记
        /// </summary>
        public int? ShowMark { get; set; }

        /// <summary>
        /// 系统标签标记
        /// </summary>
        public int? SystemMark { get; set; }

        /// <summary>
        /// 人数
        /// </summary>
        public int ConsumerCount { get; set; }
    }
}
