using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 企业账号信息请求
    /// </summary>
    public partial class ReqAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 小程序AppId
        /// </summary>
        public string WxAppID { get; set; }
    }
}
