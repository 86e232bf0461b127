// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP分类
    /// </summary>
    [Table("Erp_Classification")]
    public partial class ErpClassificationEntity
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        [Key]
        public string ClassificationId { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Sort { get; set; }
    }
}
