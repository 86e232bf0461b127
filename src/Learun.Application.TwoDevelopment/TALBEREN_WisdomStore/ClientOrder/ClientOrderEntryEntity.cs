using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店订单明细
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrderEntry")]
    public partial class ClientOrderEntryEntity
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string OrderEntryId { get; set; }
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodsId { get; set; }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }
        /// <summary>
        /// 金重
        /// </summary>
        public decimal? GoldWeight { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public decimal? SellPrice { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.OrderEntryId = Guid.NewGuid().ToString();
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.OrderEntryId = keyValue;
        }
    }
}
