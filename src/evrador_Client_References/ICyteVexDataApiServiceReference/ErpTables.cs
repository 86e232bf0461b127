// Stand-in for the ERP behind evrador_Client_References.ICyteVexDataApiServiceReference: the ERP's own tables
// (categories, products, stock, tags, help news), kept in the program's SQLite database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP 品类（GroupName：款式、品类、金特色）
    /// </summary>
    [Table("ERP_Category")]
    public class ErpCategoryEntity
    {
        /// <summary>品类主键</summary>
        [Key]
        public string CategoryId { get; set; }
        /// <summary>上级品类（顶级为 0）</summary>
        public string ParentId { get; set; }
        /// <summary>品类名称</summary>
        public string CategoryName { get; set; }
        /// <summary>分组名称</summary>
        public string GroupName { get; set; }
        /// <summary>图片地址</summary>
        public string ImageUrl { get; set; }
        /// <summary>排序</summary>
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// ERP 产品（款式）
    /// </summary>
    [Table("ERP_Product")]
    public class ErpProductEntity
    {
        /// <summary>产品主键</summary>
        [Key]
        public string ProductId { get; set; }
        /// <summary>款号</summary>
        public string ProductCode { get; set; }
        /// <summary>产品名称</summary>
        public string ProductName { get; set; }
        /// <summary>产品数字编号</summary>
        public int? ProductIntId { get; set; }
        /// <summary>品类项</summary>
        public string CategoryItemId { get; set; }
        /// <summary>品类</summary>
        public string CategoryId { get; set; }
        /// <summary>金特色品类</summary>
        public string ClassificationId { get; set; }
        /// <summary>金料</summary>
        public string GoldTypeId { get; set; }
        /// <summary>金料名称</summary>
        public string GoldTypeName { get; set; }
        /// <summary>价格机制</summary>
        public string PriceMechanismId { get; set; }
        /// <summary>标签，逗号分隔</summary>
        public string Tags { get; set; }
        /// <summary>图片地址</summary>
        public string ImageUrl { get; set; }
        /// <summary>金重</summary>
        public double? GoldWeight { get; set; }
        /// <summary>工费（克工费）</summary>
        public double? WorkFee { get; set; }
        /// <summary>附加工费（件工费）</summary>
        public double? OtherFee { get; set; }
        /// <summary>镶嵌标记（1 镶嵌）</summary>
        public int? InlayMark { get; set; }
        /// <summary>推荐编码（推荐产品）</summary>
        public string TopEnCode { get; set; }
        /// <summary>排序</summary>
        public int? SortCode { get; set; }
        /// <summary>创建时间</summary>
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// ERP 现货
    /// </summary>
    [Table("ERP_Stock")]
    public class ErpStockEntity
    {
        /// <summary>现货主键</summary>
        [Key]
        public string StockId { get; set; }
        /// <summary>产品</summary>
        public string ProductId { get; set; }
        /// <summary>条码</summary>
        public string BarCode { get; set; }
        /// <summary>金重</summary>
        public double? GoldWeight { get; set; }
        /// <summary>手寸</summary>
        public string Size { get; set; }
        /// <summary>售价</summary>
        public double? SellPrice { get; set; }
        /// <summary>数量</summary>
        public int? Nums { get; set; }
        /// <summary>工费</summary>
        public double? WorkFee { get; set; }
    }

    /// <summary>
    /// ERP 标签
    /// </summary>
    [Table("ERP_Tag")]
    public class ErpTagEntity
    {
        /// <summary>标签主键</summary>
        [Key]
        public string TagId { get; set; }
        /// <summary>标签名称</summary>
        public string TagName { get; set; }
        /// <summary>标签分组</summary>
        public string TagGroup { get; set; }
        /// <summary>排序</summary>
        public int? SortCode { get; set; }
    }

    /// <summary>
    /// ERP 帮助中心文章
    /// </summary>
    [Table("ERP_News")]
    public class ErpNewsEntity
    {
        /// <summary>文章主键</summary>
        [Key]
        public string NewsId { get; set; }
        /// <summary>标题</summary>
        public string Title { get; set; }
        /// <summary>分类</summary>
        public string Category { get; set; }
        /// <summary>内容</summary>
        public string Content { get; set; }
        /// <summary>发布时间</summary>
        public DateTime? ReleaseTime { get; set; }
    }
}
