// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP data API's WCF service reference): ResWinConditionItem.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品列表条件项
    /// </summary>
    public class ResWinConditionItem
    {
        /// <summary>
        /// 条件值
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 条件名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 产品数
        /// </summary>
        public int Nums { get; set; }
    }
}
