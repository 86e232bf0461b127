using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 优惠券领取记录
    /// </summary>
    [Table("TJ_WisdomStore_CouponLog")]
    public partial class CouponLogEntity
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        [Key]
        public string CouponLogId { get; set; }
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CouponLogId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CouponLogId = keyValue;
        }
    }
}
