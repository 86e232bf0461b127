using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色
    /// </summary>
    [Table("TJ_WisdomStore_GoldType")]
    public partial class GoldTypeEntity
    {
        /// <summary>
        /// 成色ID
        /// </summary>
        [Key]
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
