using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专区类型
    /// </summary>
    [Table("TJ_WeChat_SpecialType")]
    public partial class SpecialTypeEntity
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        [Key]
        public string SpecialTypeId { get; set; }

        /// <summary>
        /// 专区ID
        /// </summary>
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
