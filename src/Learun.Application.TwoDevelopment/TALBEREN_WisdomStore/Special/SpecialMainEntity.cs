using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区
    /// </summary>
    [Table("TJ_WeChat_SpecialMain")]
    public partial class SpecialMainEntity
    {
        /// <summary>
        /// 专区ID
        /// </summary>
        [Key]
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string SpecialName { get; set; }
    }
}
