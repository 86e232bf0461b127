// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP推荐商品
    /// </summary>
    [Table("ERP_ProductTop")]
    public partial class ErpProductTopEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ProductTopId { get; set; }
        /// <summary>
        /// 推荐位编号
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
