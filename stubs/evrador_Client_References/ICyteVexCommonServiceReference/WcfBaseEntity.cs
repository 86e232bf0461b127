// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// WcfBaseEntity
    /// </summary>
    public partial class WcfBaseEntity
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 设备类型
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// 登录令牌
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// 版本号
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; }
    }
}
