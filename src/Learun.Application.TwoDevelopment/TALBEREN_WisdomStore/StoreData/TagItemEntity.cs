using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// TagItemEntity
    /// </summary>
    [Table("STORE_TagItem")]
    public class TagItemEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string TagItemId { get; set; }
    }
}
