using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 账户信息查询
    /// </summary>
    public partial class ReqAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string WxAppID { get; set; }
    }
}
