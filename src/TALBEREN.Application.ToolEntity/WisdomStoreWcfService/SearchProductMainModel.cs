using System;
using System.Collections.Generic;
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品搜索主表
    /// </summary>
    public partial class SearchProductMainModel
    {
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoodsNo
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// CategoryItemId
        /// </summary>
        public string CategoryItemId { get; set; }
    }
}
