// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP产品（款式）
    /// </summary>
    [Table("ERP_Product")]
    public partial class ErpProductEntity
    {
        /// <summary>
        /// 产品ID
        /// </summary>
        [Key]
        public string ProductId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string ProductCode { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// 产品数字编号
        /// </summary>
        public int? ProductIntId { get; set; }
        /// <summary>
        /// 品类项
        /// </summary>
        public string CategoryItemId { get; set; }
        /// <summary>
        /// 品类
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// 分类（ERP_Classification）
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// 金料
        /// </summary>
        public string GoldTypeId { get; set; }
        /// <summary>
        /// 金料名称
        /// </summary>
        public string GoldTypeName { get; set; }
        /// <summary>
        /// 价格机制
        /// </summary>
        public string PriceMechanismId { get; set; }
        /// <summary>
        /// 标签，逗号分隔
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// 图片，逗号分隔
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 金重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 工费（克工费）
        /// </summary>
        public double? WorkFee { get; set; }
        /// <summary>
        /// 附加工费（件工费）
        /// </summary>
        public double? OtherFee { get; set; }
        /// <summary>
        /// 镶嵌标记（1 镶嵌）
        /// </summary>
        public int? InlayMark { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
