using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TALBEREN.Application.ToolService.WisdomStore
{
    /// <summary>
    /// 金料加价的费用（V2）
    /// </summary>
    [Table("TalberenZJ_ClientAddPriceFees")]
    public class ClientAddPriceFees
    {
        #region 实体成员
        /// <summary>
        /// 费用ID
        /// </summary>
        [Key]
        public string ClientAddPriceFeeId { get; set; }
        /// <summary>
        /// 金料加价ID
        /// </summary>
        public string ClientAddPriceGoldId { get; set; }
        /// <summary>
        /// 费用类别（1工费 2件工费 3倍率）
        /// </summary>
        public int FeeCategoryId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Nickname { get; set; }
        /// <summary>
        /// 费用方式
        /// </summary>
        public int FeeCategoryMode { get; set; }
        /// <summary>
        /// 起始值
        /// </summary>
        public decimal? StartValue { get; set; }
        /// <summary>
        /// 结束值
        /// </summary>
        public decimal? EndValue { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public decimal? AddValue { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Note { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        #endregion
    }
}
