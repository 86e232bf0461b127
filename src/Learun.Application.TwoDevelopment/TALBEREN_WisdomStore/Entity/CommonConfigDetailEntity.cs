using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共配置明细
    /// </summary>
    public partial class CommonConfigDetailEntity
    {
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
