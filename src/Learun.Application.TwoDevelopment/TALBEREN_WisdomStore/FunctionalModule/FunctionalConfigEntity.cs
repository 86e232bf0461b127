using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 模块下的功能配置
    /// </summary>
    [Table("TJ_WisdomStore_FunctionalConfig")]
    public class FunctionalConfigEntity
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        [Key]
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值（地址）
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 功能方式（1 事件，2 链接）
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 应用项目
        /// </summary>
        public int? AppProjectId { get; set; }

        /// <summary>
        /// 理财师可见
        /// </summary>
        public int? PlusMark { get; set; }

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
