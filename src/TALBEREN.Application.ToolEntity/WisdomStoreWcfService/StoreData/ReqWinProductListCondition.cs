using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表条件请求
    /// </summary>
    public class ReqWinProductListCondition : WcfBaseEntity
    {
        /// <summary>
        /// 品类
        /// </summary>
        public string CategoryId { get; set; }
    }
}
