using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 快递接口数据 ApiRouteResp
    /// </summary>
    public class ApiRouteResp
    {
        /// <summary>
        /// mailNo
        /// </summary>
        public string mailNo { get; set; }
        /// <summary>
        /// routes
        /// </summary>
        public List<ApiRoute> routes { get; set; }
    }
}
