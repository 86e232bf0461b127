// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP帮助中心文章
    /// </summary>
    [Table("ERP_HelpNews")]
    public partial class ErpHelpNewsEntity
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        [Key]
        public string NewsId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 有效标识（0 停用，空或 1 有效）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
