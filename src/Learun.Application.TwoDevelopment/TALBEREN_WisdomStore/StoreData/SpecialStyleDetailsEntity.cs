using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// SpecialStyleDetails
    /// </summary>
    public partial class SpecialStyleDetailsEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string SpecialStyleDetailsId { get; set; }
    }
}
