using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 抽奖活动
    /// </summary>
    [Table("TJ_StoreActivity_RaffleActivity")]
    public class RaffleActivityEntity
    {
        #region 实体成员
        /// <summary>
        /// 活动ID
        /// </summary>
        [Key]
        public string ActivityId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动主题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 兑奖结束时间
        /// </summary>
        public DateTime? RedemptionEndDate { get; set; }
        /// <summary>
        /// 抽奖入口图片
        /// </summary>
        public string DrawEntry { get; set; }
        /// <summary>
        /// 奖项样式
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// 活动分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 上线标志（1上线 0下线）
        /// </summary>
        public int? OnLineMark { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 活动说明
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ActivityId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
