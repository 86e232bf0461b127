using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientConsumerMainEntity
    /// </summary>
    [Table("TJ_WisdomStore_ClientConsumerMain")]
    public partial class ClientConsumerMainEntity
    {
        /// <summary>
        /// ConsumerIntId
        /// </summary>
        public int? ConsumerIntId { get; set; }
        /// <summary>
        /// ConsumerCode
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        [Key]
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// CustomerAPPExpandId
        /// </summary>
        public string CustomerAPPExpandId { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
