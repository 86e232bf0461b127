using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券
    /// </summary>
    [Table("TJ_WisdomStore_CouponMain")]
    public class CouponMainEntity
    {
        /// <summary>
        /// 卡券ID
        /// </summary>
        [Key]
        public string CouponMainId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 卡券名称
        /// </summary>
        public string CouponName { get; set; }

        /// <summary>
        /// 期限类型（1 截止日期，2 领取后天数）
        /// </summary>
        public int? DateMark { get; set; }

        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime? ValidTo { get; set; }

        /// <summary>
        /// 有效天数
        /// </summary>
        public int? ValidDay { get; set; }

        /// <summary>
        /// 限量
        /// </summary>
        public int? IsLimit { get; set; }

        /// <summary>
        /// 优先级
        /// </summary>
        public int? PriorityLevel { get; set; }

        /// <summary>
        /// 可叠加
        /// </summary>
        public int? Stackable { get; set; }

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
