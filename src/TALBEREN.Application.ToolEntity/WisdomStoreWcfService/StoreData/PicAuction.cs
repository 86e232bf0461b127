using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 以图搜图结果项
    /// </summary>
    public class PicAuction
    {
        /// <summary>
        /// 产品主键
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 相似度
        /// </summary>
        public string Score { get; set; }
    }
}
