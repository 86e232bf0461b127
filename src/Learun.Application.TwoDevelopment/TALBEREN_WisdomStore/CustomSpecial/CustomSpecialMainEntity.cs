using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动
    /// </summary>
    [Table("TJ_WisdomStore_CustomSpecialMain")]
    public class CustomSpecialMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 活动ID
        /// </summary>
        [Key]
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelCode { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// 样式类别
        /// </summary>
        public int? Style { get; set; }
        /// <summary>
        /// 主石标志
        /// </summary>
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// 样式扩展
        /// </summary>
        public string StyleExtendJson { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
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
