using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 线下活动
    /// </summary>
    [Table("TJ_WisdomStore_ActivityCenter")]
    public class ActivityCenterEntity
    {
        /// <summary>
        /// 活动ID
        /// </summary>
        [Key]
        public string ActivityCenterId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 卡券ID
        /// </summary>
        public string CouponMainId { get; set; }

        /// <summary>
        /// 活动名称
        /// </summary>
        public string ActiveName { get; set; }

        /// <summary>
        /// 活动文案
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? ActivityStartDate { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? ActivityEndDate { get; set; }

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
