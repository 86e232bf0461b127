using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顺丰路由数据
    /// </summary>
    public partial class SfMsgData
    {
        /// <summary>
        /// 运单路由
        /// </summary>
        public List<SfRouteResp> routeResps { get; set; }
    }
}
