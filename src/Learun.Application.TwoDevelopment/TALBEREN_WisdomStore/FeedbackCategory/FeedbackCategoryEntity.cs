using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 反馈分类
    /// </summary>
    [Table("TJ_WisdomStore_FeedbackCategory")]
    public partial class FeedbackCategoryEntity
    {
        #region 实体成员
        /// <summary>
        /// 分类ID
        /// </summary>
        [Key]
        public string FeedbackCategoryId { get; set; }
        /// <summary>
        /// 上级ID
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 分类层级
        /// </summary>
        public int? CategoryLevel { get; set; }
        /// <summary>
        /// 分类状态
        /// </summary>
        public int? CategoryState { get; set; }
        #endregion
    }
}
