using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 创意活动模板详情
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStaticDetails")]
    public class SpecialStaticDetailsEntity
    {
        /// <summary>
        /// 详情ID
        /// </summary>
        [Key]
        public string SpecialStaticDetailId { get; set; }

        /// <summary>
        /// 模板ID
        /// </summary>
        public string SpecialStaticMainId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int DataCategoryId { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string Picture { get; set; }

        /// <summary>
        /// 起点X
        /// </summary>
        public decimal? PointXPx { get; set; }

        /// <summary>
        /// 起点Y
        /// </summary>
        public decimal? PointYPx { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public decimal? HighPx { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        public decimal? WidePx { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// 修改用户主键
        /// </summary>
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        public string ModifyUserName { get; set; }
    }
}
