using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式
    /// </summary>
    [Table("TJ_WisdomStore_SpecialStyleMain")]
    public partial class SpecialStyleMainEntity
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        [Key]
        public string StyleMainId { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public int? ChannelId { get; set; }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 主样式编码
        /// </summary>
        public string MainStyleCode { get; set; }

        /// <summary>
        /// 详情样式编码
        /// </summary>
        public string DetailsStyleCode { get; set; }

        /// <summary>
        /// 内部样式编码
        /// </summary>
        public string InternalStyleCode { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public string BackgroundColor { get; set; }

        /// <summary>
        /// 前景色
        /// </summary>
        public string ForegroundColor { get; set; }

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
