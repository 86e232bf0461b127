using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 核销店员配置
    /// </summary>
    [Table("TJ_WisdomStore_VerifyClerkConfig")]
    public partial class VerifyClerkConfigEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string VerifyClerkConfigId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
