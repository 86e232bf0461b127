// Stand-in for zbs_Client_References.ICyteVexOrderApiServiceReference (the ERP's order API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// 编辑购物车（数量为0或删除标记为1时移出）
    /// </summary>
    public partial class ReqEditWinCart : WinRequest
    {
        /// <summary>
        /// 购物车商品
        /// </summary>
        public WinCartNew[] CartList { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
    }
}
