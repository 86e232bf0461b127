// Stand-in for the ERP's own records (zbs_Client_References.ICyteVexOrderApiServiceReference): the cart rows that the
// order API stand-in keeps in the program's SQLite database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexOrderApiServiceReference
{
    /// <summary>
    /// ERP 购物车
    /// </summary>
    [Table("CyteVex_OrderCart")]
    public class ErpCartEntity
    {
        [Key]
        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 会员OpenId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 员工ID
        /// </summary>
        public string CustomerEmployeeId { get; set; }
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
        /// 克重
        /// </summary>
        public decimal? GoldWeight { get; set; }
        /// <summary>
        /// 成本价
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 删除标记：1 已移出或已下单
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 加购时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
