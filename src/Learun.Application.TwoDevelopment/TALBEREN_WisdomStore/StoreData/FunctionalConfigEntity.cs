using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// FunctionalConfig
    /// </summary>
    [Table("TJ_WisdomStore_FunctionalConfig")]
    public class FunctionalConfigEntity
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
    }
}
