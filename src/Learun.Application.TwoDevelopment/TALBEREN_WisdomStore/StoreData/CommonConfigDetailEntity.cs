using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonConfigDetail
    /// </summary>
    [Table("TJ_WisdomStore_CommonConfigDetail")]
    public class CommonConfigDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonConfigDetailId { get; set; }
    }
}
