using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券面额配置
    /// </summary>
    [Table("TJ_WisdomStore_CouponConfig")]
    public class CouponConfigEntity
    {
        /// <summary>
        /// 配置ID
        /// </summary>
        [Key]
        public string CouponConfigId { get; set; }

        /// <summary>
        /// 卡券ID
        /// </summary>
        public string CouponMainId { get; set; }

        /// <summary>
        /// 规则ID
        /// </summary>
        public string CouponRoleId { get; set; }

        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 优惠类型（1 立减，2 满减，3 折扣）
        /// </summary>
        public int? DiscountType { get; set; }

        /// <summary>
        /// 优惠金额（折扣）
        /// </summary>
        public decimal? Amount { get; set; }

        /// <summary>
        /// 订单最低金额
        /// </summary>
        public decimal? ConditionMinAmount { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int? Quantity { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int? DeleteMark { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 创建用户主键
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建用户
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// 修改用户主键
        /// </summary>
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改用户
        /// </summary>
        public string ModifyUserName { get; set; }
    }
}
