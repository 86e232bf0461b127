using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStyleMain")]
    public class SpecialStyleMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 样式ID
        /// </summary>
        [Key]
        public string StyleMainId { get; set; }
        /// <summary>
        /// 专题样式ID
        /// </summary>
        public string SpecialStyleMainId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 样式图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }
        /// <summary>
        /// 首页入口展示商品数
        /// </summary>
        public string DoorwayDataNums { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        #endregion
    }
}
