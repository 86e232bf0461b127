using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 价格体系的加价品类
    /// </summary>
    [Table("TalberenZJ_ClientV2AddPriceMain")]
    public partial class ClientV2AddPriceMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientAddPriceId { get; set; }
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 加价品类ID
        /// </summary>
        public string PriceAddId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
