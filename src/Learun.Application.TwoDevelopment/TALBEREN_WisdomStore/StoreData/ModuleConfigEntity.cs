using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ModuleConfig
    /// </summary>
    [Table("TJ_WisdomStore_ModuleConfig")]
    public class ModuleConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ModuleConfigId { get; set; }
        /// <summary>
        /// ModuleCode
        /// </summary>
        public string ModuleCode { get; set; }
        /// <summary>
        /// ModuleName
        /// </summary>
        public string ModuleName { get; set; }
        /// <summary>
        /// ParentId
        /// </summary>
        public string ParentId { get; set; }
    }
}
