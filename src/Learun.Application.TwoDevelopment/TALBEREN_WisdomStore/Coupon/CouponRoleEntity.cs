using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 卡券使用规则
    /// </summary>
    [Table("TJ_WisdomStore_CouponRole")]
    public class CouponRoleEntity
    {
        /// <summary>
        /// 规则ID
        /// </summary>
        [Key]
        public string CouponRoleId { get; set; }

        /// <summary>
        /// 卡券ID
        /// </summary>
        public string CouponMainId { get; set; }

        /// <summary>
        /// 适用材质
        /// </summary>
        public string PriceAddIds { get; set; }

        /// <summary>
        /// 适用品类
        /// </summary>
        public string ProductCategoryIds { get; set; }

        /// <summary>
        /// 发送对象
        /// </summary>
        public string ConsumerTags { get; set; }

        /// <summary>
        /// 发放方式
        /// </summary>
        public string ConditionValue { get; set; }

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
