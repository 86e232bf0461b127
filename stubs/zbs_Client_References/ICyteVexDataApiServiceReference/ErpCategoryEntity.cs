// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP品类（GroupName：款式、品类、品类项、材质...）
    /// </summary>
    [Table("ERP_Category")]
    public partial class ErpCategoryEntity
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        [Key]
        public string CategoryId { get; set; }
        /// <summary>
        /// 上级品类（顶级为空或 0）
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 分组
        /// </summary>
        public string GroupName { get; set; }
        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
