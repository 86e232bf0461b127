using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 标签子项
    /// </summary>
    [Table("TJ_WisdomStore_TagItem")]
    public partial class TagItemEntity
    {
        /// <summary>
        /// 标签子项ID
        /// </summary>
        [Key]
        public string TagItemId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string TagItemName { get; set; }
        /// <summary>
        /// 标签ID
        /// </summary>
        public double? TagId { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagName { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
