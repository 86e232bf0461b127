using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 收藏
    /// </summary>
    [Table("TJ_WisdomStore_CustomerCollection")]
    public partial class CustomerCollectionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerCollectionId { get; set; }

        /// <summary>
        /// 收藏人
        /// </summary>
        public string CollectorId { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
