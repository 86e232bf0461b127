// Stand-in for the ERP's data API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace zbs_Client_References.ICyteVexDataApiServiceReference
{
    /// <summary>
    /// ERP库存
    /// </summary>
    [Table("ERP_Stock")]
    public partial class ErpStockEntity
    {
        /// <summary>
        /// 库存ID
        /// </summary>
        [Key]
        public string StockId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }
        /// <summary>
        /// 款号（空时为产品的款号）
        /// </summary>
        public string GoodsNo { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 内部编号
        /// </summary>
        public string InnerNumber { get; set; }
        /// <summary>
        /// 金重
        /// </summary>
        public double? GoldWeight { get; set; }
        /// <summary>
        /// 成本价（ERP 给门店的售价）
        /// </summary>
        public double? CostPrice { get; set; }
        /// <summary>
        /// 工费（空时用产品的克工费）
        /// </summary>
        public double? WorkFee { get; set; }
        /// <summary>
        /// 其他费用（空时用产品的附加工费）
        /// </summary>
        public double? SaleOtherFeePrice { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Nums { get; set; }
        /// <summary>
        /// 尺寸（手寸）
        /// </summary>
        public string StockSize { get; set; }
        /// <summary>
        /// 证书号
        /// </summary>
        public string CertificateNo { get; set; }
        /// <summary>
        /// 总重
        /// </summary>
        public double? StockTotalWeight { get; set; }
        /// <summary>
        /// 主石重
        /// </summary>
        public double? MSWeight { get; set; }
        /// <summary>
        /// 主石数
        /// </summary>
        public int? MSNums { get; set; }
        /// <summary>
        /// 颜色
        /// </summary>
        public string Color { get; set; }
        /// <summary>
        /// 净度
        /// </summary>
        public string Clarity { get; set; }
        /// <summary>
        /// 副石重
        /// </summary>
        public double? FSWeight { get; set; }
        /// <summary>
        /// 副石数
        /// </summary>
        public int? FSNums { get; set; }
        /// <summary>
        /// 有效标识（0 停用，空或 1 有效）
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
