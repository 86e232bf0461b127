using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonV2GoldTypePriceAddEntity
    /// </summary>
    [Table("TalberenZJ_CommonV2GoldTypePriceAdd")]
    public partial class CommonV2GoldTypePriceAddEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string CommonV2GoldTypePriceAddId { get; set; }
        /// <summary>
        /// GoldTypeId
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// GoldTypePriceBase
        /// </summary>
        public string GoldTypePriceBase { get; set; }
    }
}
