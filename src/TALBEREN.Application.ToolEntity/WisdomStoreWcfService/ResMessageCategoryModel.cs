using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消息类别
    /// </summary>
    public partial class ResMessageCategoryModel
    {
        /// <summary>
        /// 类别
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string CategoryName { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string EntryIcon { get; set; }
    }
}
