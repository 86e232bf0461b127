using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 功能模块配置
    /// </summary>
    [Table("TJ_WisdomStore_ModuleConfig")]
    public partial class ModuleConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// ModuleName
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// ModuleCode
        /// </summary>
        public string ModuleCode { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// ParentId
        /// </summary>
        public string ParentId { get; set; }
    }
}
