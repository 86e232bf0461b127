using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ConsumerTagMainEntity
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerTagMain")]
    public partial class ConsumerTagMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ConsumerTagMainId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// TagMainName
        /// </summary>
        public string TagMainName { get; set; }

        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; set; }
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
