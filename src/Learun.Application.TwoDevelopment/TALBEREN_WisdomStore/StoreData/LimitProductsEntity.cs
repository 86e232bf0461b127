using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// LimitProductsEntity
    /// </summary>
    public partial class LimitProductsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string LimitProductsId { get; set; }
    }
}
