using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户价格体系（金价配置）
    /// </summary>
    [Table("TJ_WisdomStore_ClientSaleRate")]
    public class ClientSaleRateEntity
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        [Key]
        public string SaleRateId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 价格体系类型（金种）
        /// </summary>
        public string GoldTypeFeeId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 工费加价模式
        /// </summary>
        public int? SaleRateType { get; set; }

        /// <summary>
        /// 金价加价模式
        /// </summary>
        public int? UnitGoldPriceMode { get; set; }

        /// <summary>
        /// 销售比
        /// </summary>
        public decimal? SaleRate { get; set; }

        /// <summary>
        /// 金价加价
        /// </summary>
        public decimal? GoldPriceAdd { get; set; }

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
