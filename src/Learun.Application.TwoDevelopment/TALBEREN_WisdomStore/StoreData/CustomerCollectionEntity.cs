using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerCollectionEntity
    /// </summary>
    [Table("TJ_WisdomStore_CustomerCollection")]
    public class CustomerCollectionEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerCollectionId { get; set; }
        /// <summary>
        /// CategoryId
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// UserId
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
