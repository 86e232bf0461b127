using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 成色金价设置的工费区间
    /// </summary>
    [Table("TalberenZJ_ClientAddPriceFees")]
    public partial class ClientAddPriceFeesEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientAddPriceFeeId { get; set; }
        /// <summary>
        /// 成色金价设置主键
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 区间类别（1精品工费 2件工费倍率 3售价倍率）
        /// </summary>
        public int? FeeCategoryId { get; set; }
        /// <summary>
        /// 计算方式
        /// </summary>
        public int? FeeCategoryMode { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Nickname { get; set; }
        /// <summary>
        /// 起始值
        /// </summary>
        public decimal? StartValue { get; set; }
        /// <summary>
        /// 结束值
        /// </summary>
        public decimal? EndValue { get; set; }
        /// <summary>
        /// 加价值
        /// </summary>
        public decimal? AddValue { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
    }
}
