using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾客收藏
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
        /// 用户ID（顾客OpenId或账号）
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 收藏类别
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 删除标识
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
