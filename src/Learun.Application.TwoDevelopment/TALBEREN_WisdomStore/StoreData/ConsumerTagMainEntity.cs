using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerTagMainEntity
    /// </summary>
    [Table("STORE_ConsumerTagMain")]
    public class ConsumerTagMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ConsumerTagMainId { get; set; }
    }
}
