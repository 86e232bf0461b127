using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 小程序样式
    /// </summary>
    [Table("TJ_WisdomStore_APPSkinStyle")]
    public partial class APPSkinStyleEntity
    {
        /// <summary>
        /// 样式ID
        /// </summary>
        [Key]
        public string StyleId { get; set; }

        /// <summary>
        /// 样式名称
        /// </summary>
        public string StyleName { get; set; }

        /// <summary>
        /// 样式编码
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 样式图
        /// </summary>
        public string StyleImage { get; set; }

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
