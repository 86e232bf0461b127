using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动样式
    /// </summary>
    [Table("TJ_WisdomStore_CustomSpecialStyle")]
    public class CustomSpecialStyleEntity
    {
        #region 实体成员
        /// <summary>
        /// ID
        /// </summary>
        [Key]
        public string SpecialStyleId { get; set; }
        /// <summary>
        /// 活动ID
        /// </summary>
        public string SpecialMainId { get; set; }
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
        #endregion
    }
}
