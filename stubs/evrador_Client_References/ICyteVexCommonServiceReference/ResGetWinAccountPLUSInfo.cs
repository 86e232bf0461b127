// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 账户信息（plus）
    /// </summary>
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 客户名称
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 新版金价设置标识
        /// </summary>
        public int? ShopGoldPriceV2SetMark { get; set; }

        /// <summary>
        /// 显示金重标识
        /// </summary>
        public int? ShowGoldWeightMark { get; set; }
    }
}
