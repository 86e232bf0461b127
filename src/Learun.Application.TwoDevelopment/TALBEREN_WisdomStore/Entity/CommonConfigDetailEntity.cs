using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共配置明细
    /// </summary>
    [Table("TJ_WisdomStore_CommonConfigDetail")]
    public partial class CommonConfigDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonConfigDetailId { get; set; }
        /// <summary>
        /// ParameterCode
        /// </summary>
        public string ParameterCode { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// ParameterValue
        /// </summary>
        public string ParameterValue { get; set; }

        /// <summary>
        /// ConfigId
        /// </summary>
        public string ConfigId { get; set; }
        /// <summary>
        /// ParamKey
        /// </summary>
        public string ParamKey { get; set; }
    }
}
