using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 加价品类与基础金价的对应
    /// </summary>
    public partial class ProductPriceRelationEntity
    {
        /// <summary>
        /// 基础金价名称（BaseAU/AU750/BasePT...）
        /// </summary>
        public string GoldName { get; set; }
    }
}
