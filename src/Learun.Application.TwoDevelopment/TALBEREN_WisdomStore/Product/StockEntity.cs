using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 商品库存
    /// </summary>
    public partial class StockEntity
    {
        /// <summary>
        /// 石重
        /// </summary>
        public decimal? StoneWeight { get; set; }
        /// <summary>
        /// 石重名称
        /// </summary>
        public string StoneWeightName { get; set; }
        /// <summary>
        /// 净度
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// 颜色
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double CostPrice { get; set; }
        /// <summary>
        /// 库存数
        /// </summary>
        public int? StockNums { get; set; }
        /// <summary>
        /// 有效标识
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
