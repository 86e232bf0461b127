// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference): ResWinConditionGroup.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品列表条件分组
    /// </summary>
    public class ResWinConditionGroup
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 搜索字段
        /// </summary>
        public string SearchKey { get; set; }
        /// <summary>
        /// 条件项
        /// </summary>
        public List<ResWinConditionItem> Items { get; set; }
    }
}
