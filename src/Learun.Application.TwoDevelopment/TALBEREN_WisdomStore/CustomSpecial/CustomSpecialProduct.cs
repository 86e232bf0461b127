using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动商品
    /// </summary>
    [Table("TJ_WisdomStore_CustomSpecialProduct")]
    public class CustomSpecialProduct
    {
        #region 实体成员
        /// <summary>
        /// ID
        /// </summary>
        [Key]
        public string SpecialProductId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
    }
}
