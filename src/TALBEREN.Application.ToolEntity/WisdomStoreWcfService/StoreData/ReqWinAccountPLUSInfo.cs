using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ERP 账号信息请求
    /// </summary>
    public class ReqWinAccountPLUSInfo : WcfBaseEntity
    {
        /// <summary>
        /// 账号编码
        /// </summary>
        public string EnCode { get; set; }
    }
}
