// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    public partial class WinOrderSearch
    {
        /// <summary>
        /// 订单号/收货人/电话
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        public int? OrderState { get; set; }

        /// <summary>
        /// 收货方式
        /// </summary>
        public int? AcceptType { get; set; }

        /// <summary>
        /// 下单开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 下单结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
    }
}
