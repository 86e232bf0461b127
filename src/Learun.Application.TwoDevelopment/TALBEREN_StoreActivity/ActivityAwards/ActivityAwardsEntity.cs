using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动奖项
    /// </summary>
    [Table("TJ_StoreActivity_ActivityAwards")]
    public partial class ActivityAwardsEntity
    {
        #region 实体成员
        /// <summary>
        /// 奖项ID
        /// </summary>
        [Key]
        public string AwardId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActivityId { get; set; }
        /// <summary>
        /// 奖项名称
        /// </summary>
        public string AwardTitle { get; set; }
        /// <summary>
        /// 中奖层级（0谢谢参与）
        /// </summary>
        public int? PrizeLevel { get; set; }
        /// <summary>
        /// 奖品分类（1实物 2虚拟 3谢谢参与）
        /// </summary>
        public int? PrizeCategory { get; set; }
        /// <summary>
        /// 奖品类别
        /// </summary>
        public int? PrizeType { get; set; }
        /// <summary>
        /// 奖品ID
        /// </summary>
        public string PrizeId { get; set; }
        /// <summary>
        /// 中奖概率（%）
        /// </summary>
        public decimal? Probability { get; set; }
        /// <summary>
        /// 概率说明
        /// </summary>
        public string ProbabilityDescription { get; set; }
        /// <summary>
        /// 奖品数量
        /// </summary>
        public int? PrizesNumber { get; set; }
        /// <summary>
        /// 领奖方式
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// 奖项类型
        /// </summary>
        public int? ActivityAwardsType { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
