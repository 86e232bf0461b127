using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 优惠券活动券配置
    /// </summary>
    [Table("TJ_WisdomStore_CouponConfig")]
    public partial class CouponConfigEntity
    {
        /// <summary>
        /// 券配置ID
        /// </summary>
        [Key]
        public string CouponConfigId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string CouponMainId { get; set; }
        /// <summary>
        /// 活动方式
        /// </summary>
        public string ConditionValue { get; set; }
        /// <summary>
        /// 优惠方式 2=满额抵扣 3=满额折扣
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 金额/折扣
        /// </summary>
        public decimal? Amount { get; set; }
        /// <summary>
        /// 使用门槛
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }
        /// <summary>
        /// 期限方式 1=固定期限 2=领取后天数
        /// </summary>
        public int? DateMark { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ValidFrom { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// 有效天数
        /// </summary>
        public int? ValidDay { get; set; }
        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }
        /// <summary>
        /// 成色ID
        /// </summary>
        public string PriceAddIds { get; set; }
        /// <summary>
        /// 品类ID
        /// </summary>
        public string ProductCategoryIds { get; set; }
        /// <summary>
        /// 会员标签条件（JSON）
        /// </summary>
        public string ConsumerTags { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CouponConfigId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.EnabledMark = this.EnabledMark ?? 1;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CouponConfigId = keyValue;
        }
    }
}
