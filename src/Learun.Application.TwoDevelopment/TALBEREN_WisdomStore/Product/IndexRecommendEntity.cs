using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 首页推荐品类
    /// </summary>
    [Table("TJ_WisdomStore_IndexRecommend")]
    public partial class IndexRecommendEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string RecommendId { get; set; }
        /// <summary>
        /// 推荐位键
        /// </summary>
        public string CategoryKey { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 品类编号
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
