// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品搜索条件请求
    /// </summary>
    public partial class ReqWinProductListCondition : WcfBaseEntity
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public string CategoryId { get; set; }
    }
}
