using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CommonConfigDetail
    /// </summary>
    public partial class CommonConfigDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CommonConfigDetailId { get; set; }
    }
}
