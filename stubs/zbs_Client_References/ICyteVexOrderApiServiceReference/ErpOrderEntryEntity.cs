// Stand-in for the ERP's own records (zbs_Client_References.ICyteVexOrderApiServiceReference): the order entry rows
// that the order API stand-in keeps in the program's SQLite database.
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 订单明细
    /// </summary>
    [Table("CyteVex_OrderEntry")]
    public partial class ErpOrderEntryEntity
    {
        [Key]
        /// <summary>
        /// 明细ID
        /// </summary>
        public string OrderEntryId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金价
        /// </summary>
        public double? GoldPrice { get; set; }
        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public double? SellPrice { get; set; }
        /// <summary>
        /// 工费
        /// </summary>
        public double? SaleFeePrice { get; set; }
        /// <summary>
        /// 附加工费
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 商品属性（JSON，含 BuyCategoryId）
        /// </summary>
        public string PartGoodsJson { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string GoldTypeId { get; set; }
    }
}
