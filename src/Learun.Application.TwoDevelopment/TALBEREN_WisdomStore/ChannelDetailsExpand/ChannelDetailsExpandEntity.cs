using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动扩展表
    /// </summary>
    [Table("TJ_WisdomStore_ChannelDetailsExpand")]
    public class ChannelDetailsExpandEntity
    {
        #region 实体成员
        /// <summary>
        /// 扩展ID
        /// </summary>
        [Key]
        public string ExpandId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string ActiveDataId { get; set; }
        /// <summary>
        /// 频道明细ID
        /// </summary>
        public string ChannelDetailId { get; set; }
        /// <summary>
        /// 参数ID
        /// </summary>
        public string ParamId { get; set; }
        /// <summary>
        /// 参数键
        /// </summary>
        public string ParamKey { get; set; }
        /// <summary>
        /// 参数值
        /// </summary>
        public string ParamValue { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
