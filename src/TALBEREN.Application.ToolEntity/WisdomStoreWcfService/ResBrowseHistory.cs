using System.Collections.Generic;
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 浏览历史（按商品）
    /// </summary>
    public partial class ResBrowseHistory
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 浏览次数
        /// </summary>
        public int Pageviews { get; set; }

        /// <summary>
        /// 最近浏览时间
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
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// Category
        /// </summary>
        public int? Category { get; set; }
    }
}
