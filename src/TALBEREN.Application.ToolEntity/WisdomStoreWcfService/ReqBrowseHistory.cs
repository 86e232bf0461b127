using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqBrowseHistory
    /// </summary>
    public partial class ReqBrowseHistory
    {
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// StoreEnCode
        /// </summary>
        public string StoreEnCode { get; set; }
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
