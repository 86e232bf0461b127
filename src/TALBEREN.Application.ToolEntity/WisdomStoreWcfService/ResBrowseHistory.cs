using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResBrowseHistory
    /// </summary>
    public partial class ResBrowseHistory
    {
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// ApiLogId
        /// </summary>
        public string ApiLogId { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// WechatNickName
        /// </summary>
        public string WechatNickName { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
    }
}
