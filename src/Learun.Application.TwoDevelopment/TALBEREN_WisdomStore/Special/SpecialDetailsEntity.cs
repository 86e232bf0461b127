using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区明细
    /// </summary>
    [Table("TJ_WeChat_SpecialDetails")]
    public partial class SpecialDetailsEntity
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        [Key]
        public string SpecialDetailsId { get; set; }

        /// <summary>
        /// 类型ID
        /// </summary>
        public string SpecialTypeId { get; set; }

        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 数据ID（商品ID）
        /// </summary>
        public string DataId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
