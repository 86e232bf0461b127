using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格机制详情请求
    /// </summary>
    public partial class PriceMechanismInput
    {
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
    }
}
