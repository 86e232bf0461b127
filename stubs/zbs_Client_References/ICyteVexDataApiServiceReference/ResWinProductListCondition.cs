// Stand-in for zbs_Client_References.ICyteVexDataApiServiceReference (the ERP's data API service reference): a data contract.
using System;
using System.Collections.Generic;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// 商品搜索条件
    /// </summary>
    public partial class ResWinProductListCondition
    {
        /// <summary>
        /// 品类
        /// </summary>
        public ResWinCategoryData[] Categorys { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public ResWinClassificationList[] Classifications { get; set; }
        /// <summary>
        /// 商品数
        /// </summary>
        public int GoodsNums { get; set; }
        /// <summary>
        /// 品类
        /// </summary>
        public System.Collections.Generic.List<ResWinConditionItem> CategoryList { get; set; }
        /// <summary>
        /// 成色
        /// </summary>
        public System.Collections.Generic.List<ResWinConditionItem> GoldTypeList { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public System.Collections.Generic.List<ResWinConditionItem> TagList { get; set; }
        /// <summary>
        /// 商品数
        /// </summary>
        public int ProductNums { get; set; }
    }
}
