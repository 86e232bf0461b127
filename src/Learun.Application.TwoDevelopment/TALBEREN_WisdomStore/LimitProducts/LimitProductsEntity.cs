using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动产品配置
    /// </summary>
    [Table("TJ_WisdomStore_LimitProducts")]
    public partial class LimitProductsEntity
    {
        #region 实体成员
        /// <summary>
        /// 配置ID
        /// </summary>
        [Key]
        public string LimitProductId { get; set; }
        /// <summary>
        /// 专题ID
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// 数据类别
        /// </summary>
        public int? DataCategory { get; set; }
        /// <summary>
        /// 优惠值
        /// </summary>
        public int? PriceValue { get; set; }
        /// <summary>
        /// 市场价
        /// </summary>
        public int? MarketPrice { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
