// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 接口请求头（客户、员工、设备、在线标识与签名）
    /// </summary>
    public partial class WinRequest
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 上级员工ID
        /// </summary>
        public string ParentCustomerEmployeeId { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
        /// <summary>
        /// 设备
        /// </summary>
        public int Device { get; set; }
        /// <summary>
        /// 在线标识
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public int Time { get; set; }
        /// <summary>
        /// 版本
        /// </summary>
        public string VerId { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign { get; set; }
    }
}
