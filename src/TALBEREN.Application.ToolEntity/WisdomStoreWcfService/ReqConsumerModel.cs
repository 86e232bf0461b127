using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户查询
    /// </summary>
    public class ReqConsumerModel
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 标签ID
        /// </summary>
        public string ConsumerTagMainId { get; set; }

        /// <summary>
        /// 排除的标签ID
        /// </summary>
        public string OutConsumerTagMainId { get; set; }

        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 客户唯一标识（OpenId）
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 自定义标签标记
        /// </summary>
        public int? CustomizationMark { get; set; }

        /// <summary>
        /// 使用场景（1 打标签时，不含未标记）
        /// </summary>
        public int? WorkScene { get; set; }

        /// <summary>
        /// 系统标签标记
        /// </summary>
        public int? SystemMark { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
