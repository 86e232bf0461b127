using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 快递接口数据 ApiMsgData
    /// </summary>
    public class ApiMsgData
    {
        /// <summary>
        /// routeResps
        /// </summary>
        public List<ApiRouteResp> routeResps { get; set; }
    }
}
