using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// APP皮肤样式明细
    /// </summary>
    public partial class APPSkinStyleDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        public string APPSkinStyleDetailId { get; set; }

        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
