using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientOrderTocEntity
    /// </summary>
    [Table("STORE_ClientOrderToc")]
    public class ClientOrderTocEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientOrderTocId { get; set; }
            /// <summary>
        /// AcceptType
        /// </summary>
        public int? AcceptType { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// OrderState
        /// </summary>
        public int? OrderState { get; set; }
}
}
