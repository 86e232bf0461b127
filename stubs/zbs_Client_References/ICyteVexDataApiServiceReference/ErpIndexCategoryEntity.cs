// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP首页品类
    /// </summary>
    [Table("Erp_IndexCategory")]
    public partial class ErpIndexCategoryEntity
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        [Key]
        public string CategoryId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 分组（款式/品类/材质...）
        /// </summary>
        public string GroupName { get; set; }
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
