using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户成色加价区间（旧版）
    /// </summary>
    [Table("TJ_WisdomStore_ClientAddPriceBatch")]
    public partial class ClientAddPriceBatchEntity
    {
        #region 实体成员
        /// <summary>
        /// 区间ID
        /// </summary>
        [Key]
        public string ClientAddPriceBatchId { get; set; }
        /// <summary>
        /// 加价ID
        /// </summary>
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 加价方式
        /// </summary>
        public int? AddPriceCategory { get; set; }
        /// <summary>
        /// 起始值
        /// </summary>
        public decimal? StartSearch { get; set; }
        /// <summary>
        /// 结束值
        /// </summary>
        public decimal? EndSearch { get; set; }
        /// <summary>
        /// 加价值
        /// </summary>
        public decimal? AddPriceValue { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string PriceSonAddName { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        #endregion
    }
}
