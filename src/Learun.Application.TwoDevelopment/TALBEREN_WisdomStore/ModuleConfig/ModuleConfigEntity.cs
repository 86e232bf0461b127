using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 频道/模块配置
    /// </summary>
    [Table("TJ_WisdomStore_ModuleConfig")]
    public partial class ModuleConfigEntity
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        [Key]
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 上级（频道编码；频道为 0）
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ModuleName { get; set; }

        /// <summary>
        /// 模块方式
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
