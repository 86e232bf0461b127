using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顺丰运单路由
    /// </summary>
    public partial class SfRouteResp
    {
        /// <summary>
        /// 运单号
        /// </summary>
        public string mailNo { get; set; }
        /// <summary>
        /// 路由节点
        /// </summary>
        public List<SfRoute> routes { get; set; }
    }
}
