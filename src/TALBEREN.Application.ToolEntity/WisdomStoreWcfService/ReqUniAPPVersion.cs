using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// UniAPP版本查询
    /// </summary>
    public class ReqUniAPPVersion
    {
        /// <summary>
        /// 应用编码
        /// </summary>
        public string AppVersionCode { get; set; }
    }
}
