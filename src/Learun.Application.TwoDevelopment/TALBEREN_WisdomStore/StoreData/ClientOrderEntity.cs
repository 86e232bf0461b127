using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientOrderEntity
    /// </summary>
    [Table("TJ_WisdomStore_ClientOrder")]
    public class ClientOrderEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientOrderId { get; set; }
        /// <summary>
        /// AcceptMobile
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// ExpressNo
        /// </summary>
        public string ExpressNo { get; set; }
    }
}
