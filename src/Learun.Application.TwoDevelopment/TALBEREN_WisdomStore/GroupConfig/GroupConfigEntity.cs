using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 集团定制配置（品牌定制等，配置后门店不可修改）
    /// </summary>
    [Table("TJ_WisdomStore_GroupConfig")]
    public partial class GroupConfigEntity
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        [Key]
        public string GroupConfigId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 配置类型（1 品牌定制）
        /// </summary>
        public int? ConfigType { get; set; }

        /// <summary>
        /// 配置的数据ID（为空时对该类型的所有数据）
        /// </summary>
        public string DataId { get; set; }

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
