using System.Collections.Generic;
using System;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员查询
    /// </summary>
    public partial class ReqConsumerModel
    {
        /// <summary>
        /// 顾问/会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 会员ID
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
        /// 系统标签标志
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 自定义标志
        /// </summary>
        public int? CustomizationMark { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
