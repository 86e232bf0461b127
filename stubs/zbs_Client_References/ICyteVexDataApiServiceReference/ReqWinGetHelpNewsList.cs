// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ReqWinGetHelpNewsList
    /// </summary>
    public partial class ReqWinGetHelpNewsList : WcfBaseEntity
    {
        /// <summary>
        /// Pagination
        /// </summary>
        public Learun.Util.Pagination Pagination { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get; set; }
    }
}
