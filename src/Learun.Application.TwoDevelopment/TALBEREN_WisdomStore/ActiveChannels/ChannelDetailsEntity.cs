using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动频道详情
    /// </summary>
    [Table("TJ_WisdomStore_ChannelDetails")]
    public partial class ChannelDetailsEntity
    {
        /// <summary>
        /// 频道详情ID
        /// </summary>
        [Key]
        public string ChannelDetailId { get; set; }

        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }

        /// <summary>
        /// 频道分类
        /// </summary>
        public int? ActiveCategoryId { get; set; }

        /// <summary>
        /// 数据分类
        /// </summary>
        public int? DataCategory { get; set; }

        /// <summary>
        /// 数据ID
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }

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
