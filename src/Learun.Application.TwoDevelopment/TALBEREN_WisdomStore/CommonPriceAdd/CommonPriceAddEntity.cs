using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色
    /// </summary>
    [Table("TJ_WisdomStore_CommonPriceAdd")]
    public partial class CommonPriceAddEntity
    {
        #region 实体成员
        /// <summary>
        /// 成色ID
        /// </summary>
        [Key]
        public string PriceAddId { get; set; }
        /// <summary>
        /// 成色名称
        /// </summary>
        public string PriceAddName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
    }
}
