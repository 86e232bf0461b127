using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 功能配置
    /// </summary>
    [Table("TJ_WisdomStore_FunctionalConfig")]
    public partial class FunctionalConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// ModuleConfigId
        /// </summary>
        public string ModuleConfigId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
