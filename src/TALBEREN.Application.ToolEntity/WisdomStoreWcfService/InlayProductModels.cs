using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 镶嵌商品列表请求
    /// </summary>
    public partial class ReqInlayProductList
    {
        /// <summary>
        /// 搜索条件
        /// </summary>
        public InlayProductSearch ProductSearch { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }

    /// <summary>
    /// 镶嵌商品搜索条件
    /// </summary>
    public partial class InlayProductSearch
    {
















    }

    /// <summary>
    /// 镶嵌商品
    /// </summary>
    public partial class ResInlayProductList
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ProductName { get; set; }
    }
}
