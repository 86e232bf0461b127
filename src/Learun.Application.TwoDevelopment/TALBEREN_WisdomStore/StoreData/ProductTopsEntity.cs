using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ProductTopsEntity
    /// </summary>
    [Table("TJ_WisdomStore_ProductTops")]
    public partial class ProductTopsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductTopsId { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ProductTopId
        /// </summary>
        public string ProductTopId { get; set; }
    }
}
