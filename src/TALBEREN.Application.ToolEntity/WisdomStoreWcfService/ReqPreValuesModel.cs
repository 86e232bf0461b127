using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 预约门店请求
    /// </summary>
    public class ReqPreValuesModel
    {
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string appid { get; set; }
    }
}
