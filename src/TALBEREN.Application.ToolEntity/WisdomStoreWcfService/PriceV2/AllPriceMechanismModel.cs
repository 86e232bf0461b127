using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户价格机制详情
    /// </summary>
    public partial class AllPriceMechanismModel : PriceMechanismOauthInput
    {
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
    }
}
