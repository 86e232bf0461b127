using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SkinParamSettingEntity
    /// </summary>
    [Table("TJ_WisdomStore_SkinParamSetting")]
    public partial class SkinParamSettingEntity
    {
        /// <summary>
        /// ParamId
        /// </summary>
        [Key]
        public string ParamId { get; set; }
        /// <summary>
        /// ParamKey
        /// </summary>
        public string ParamKey { get; set; }
        /// <summary>
        /// ParamValue
        /// </summary>
        public string ParamValue { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// StyleId
        /// </summary>
        public string StyleId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// DeleteMark
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
