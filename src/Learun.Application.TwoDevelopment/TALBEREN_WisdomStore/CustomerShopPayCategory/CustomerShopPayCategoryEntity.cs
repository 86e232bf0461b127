using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店店铺收款方式
    /// </summary>
    [Table("TJ_WisdomStore_CustomerShopPayCategory")]
    public class CustomerShopPayCategoryEntity
    {
        [Key]
        /// <summary>
        /// 收款方式ID
        /// </summary>
        public string CustomerShopPayCategoryId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 收款方式名称
        /// </summary>
        public string PayCategoryName { get; set; }
        /// <summary>
        /// 收款方式类别
        /// </summary>
        public int? PayCategory { get; set; }
        /// <summary>
        /// 收款账号
        /// </summary>
        public string PayAccount { get; set; }
        /// <summary>
        /// 收款码
        /// </summary>
        public string PayQrCode { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
