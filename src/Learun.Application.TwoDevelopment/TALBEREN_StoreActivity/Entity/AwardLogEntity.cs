using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 中奖记录
    /// </summary>
    public partial class AwardLogEntity
    {

        /// <summary>
        /// AwardsId
        /// </summary>
        public string AwardsId { get; set; }
    }
}
