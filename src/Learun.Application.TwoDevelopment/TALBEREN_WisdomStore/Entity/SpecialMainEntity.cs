using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialMainEntity
    /// </summary>
    public partial class SpecialMainEntity
    {
        /// <summary>
        /// DiscountType
        /// </summary>
        public int? DiscountType { get; set; }
    }
}
