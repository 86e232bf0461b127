// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP 行业分类（共用数据接口读的分类表）
    /// </summary>
    [Table("ERP_Classification")]
    public partial class WinClassificationEntity
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        [Key]
        public string ClassificationId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ClassificationName { get; set; }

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
