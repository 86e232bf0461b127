using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 推荐产品
    /// </summary>
    public class ResWinProductTop
    {
        /// <summary>
        /// 产品主键
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string ProductCode { get; set; }
    }
}
