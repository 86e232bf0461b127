// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP标签
    /// </summary>
    [Table("ERP_Tag")]
    public partial class ErpTagEntity
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        [Key]
        public string TagId { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagName { get; set; }
        /// <summary>
        /// 标签分组
        /// </summary>
        public string TagGroup { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
