using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 库存扩展（主副石信息）
    /// </summary>
    public partial class StockExpansionEntity
    {
        /// <summary>
        /// 证书号
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// 总重
        /// </summary>
        public double? StockTotalWeight { get; set; }
        /// <summary>
        /// 主石重
        /// </summary>
        public double? MSWeight { get; set; }
        /// <summary>
        /// 主石数
        /// </summary>
        public int? MSNums { get; set; }
        /// <summary>
        /// 主石颜色
        /// </summary>
        public string MSColor { get; set; }
        /// <summary>
        /// 主石净度
        /// </summary>
        public string MSClea { get; set; }
        /// <summary>
        /// 副石重
        /// </summary>
        public double? FSWeight { get; set; }
        /// <summary>
        /// 副石数
        /// </summary>
        public int? FSNums { get; set; }
    }
}
