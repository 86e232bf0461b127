using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// TagItemEntity
    /// </summary>
    [Table("STORE_TagItem")]
    public class TagItemEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string TagItemId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// TagId
        /// </summary>
        public string TagId { get; set; }
        /// <summary>
        /// TagItemName
        /// </summary>
        public string TagItemName { get; set; }
    }
}
