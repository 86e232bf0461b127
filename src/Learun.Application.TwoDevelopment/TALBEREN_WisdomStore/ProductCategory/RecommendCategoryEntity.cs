using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 首页推荐分类
    /// </summary>
    [Table("TJ_WisdomStore_RecommendCategory")]
    public partial class RecommendCategoryEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string RecommendCategoryId { get; set; }

        /// <summary>
        /// 推荐类型
        /// </summary>
        public string CategoryType { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
