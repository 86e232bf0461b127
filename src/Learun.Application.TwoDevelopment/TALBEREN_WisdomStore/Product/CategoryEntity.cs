using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品品类
    /// </summary>
    public partial class CategoryEntity
    {
        /// <summary>
        /// 主石标识
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
