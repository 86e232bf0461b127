// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品搜索所有条件
    /// </summary>
    public partial class ResWinProductListConditionModel
    {
        /// <summary>
        /// 品类分组
        /// </summary>
        public ResWinIndexCategoryData[] CategoryGroups { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public ResWinClassificationList[] Classifications { get; set; }
        /// <summary>
        /// 条件组
        /// </summary>
        public System.Collections.Generic.List<ResWinConditionGroup> Conditions { get; set; }
        /// <summary>
        /// 商品数
        /// </summary>
        public int ProductNums { get; set; }
    }
}
