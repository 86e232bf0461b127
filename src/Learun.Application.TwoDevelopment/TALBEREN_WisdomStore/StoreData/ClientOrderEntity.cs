using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientOrderEntity
    /// </summary>
    public partial class ClientOrderEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientOrderId { get; set; }
    }
}
