using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 活动通用样式参数
    /// </summary>
    [Table("TJ_WisdomStore_StyleParamSetting")]
    public class StyleParamSettingEntity
    {
        #region 实体成员
        /// <summary>
        /// 参数ID
        /// </summary>
        [Key]
        public string ParamId { get; set; }
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }
        /// <summary>
        /// 参数键
        /// </summary>
        public string ParamKey { get; set; }
        /// <summary>
        /// 参数名
        /// </summary>
        public string ParamName { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        public string ParamValues { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        #endregion
    }
}
