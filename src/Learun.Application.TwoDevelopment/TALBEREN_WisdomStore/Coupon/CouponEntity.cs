using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员优惠券
    /// </summary>
    [Table("TJ_WisdomStore_Coupon")]
    public partial class CouponEntity
    {
        /// <summary>
        /// 优惠券ID
        /// </summary>
        [Key]
        public string CouponId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 券配置ID
        /// </summary>
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 领取记录ID
        /// </summary>
        public string CouponLogId { get; set; }
        /// <summary>
        /// 券号
        /// </summary>
        public string CouponNo { get; set; }
        /// <summary>
        /// 优惠方式
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 状态
        /// </summary>
        public int? Status { get; set; }
        /// <summary>
        /// 使用标志
        /// </summary>
        public int? UseMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 过期标志
        /// </summary>
        public int? ExpirationMark { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public DateTime? ExpirationDate { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CouponId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CouponId = keyValue;
            this.ModifyDate = DateTime.Now;
        }
    }
}
