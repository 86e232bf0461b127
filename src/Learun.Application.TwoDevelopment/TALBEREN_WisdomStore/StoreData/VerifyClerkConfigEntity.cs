using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// VerifyClerkConfig
    /// </summary>
    [Table("TJ_WisdomStore_VerifyClerkConfig")]
    public class VerifyClerkConfigEntity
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
