using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 奖品池
    /// </summary>
    [Table("TJ_StoreActivity_ActivityPrize")]
    public partial class ActivityPrizeEntity
    {
        #region 实体成员
        /// <summary>
        /// 奖品ID
        /// </summary>
        [Key]
        public string PrizeId { get; set; }
        /// <summary>
        /// 奖品编号
        /// </summary>
        public string PrizeNo { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 奖品名称
        /// </summary>
        public string PrizeName { get; set; }
        /// <summary>
        /// 奖品类别
        /// </summary>
        public int? PrizeType { get; set; }
        /// <summary>
        /// 关联数据ID
        /// </summary>
        public string DataId { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 库存
        /// </summary>
        public int? Stock { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
