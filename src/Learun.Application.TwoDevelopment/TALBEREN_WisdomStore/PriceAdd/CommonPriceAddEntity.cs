using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonPriceAddEntity
    /// </summary>
    public partial class CommonPriceAddEntity
    {
        /// <summary>
        /// GoldPriceUnitB
        /// </summary>
        public decimal? GoldPriceUnitB { get; set; }

    }
}
