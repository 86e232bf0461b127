using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ClientConsumerMainEntity
    /// </summary>
    [Table("STORE_ClientConsumerMain")]
    public class ClientConsumerMainEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ClientConsumerMainId { get; set; }
            /// <summary>
        /// ConsumerCode
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// ConsumerIntId
        /// </summary>
        public int? ConsumerIntId { get; set; }
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// CustomerAPPExpandId
        /// </summary>
        public string CustomerAPPExpandId { get; set; }
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// ShareConsumerId
        /// </summary>
        public string ShareConsumerId { get; set; }
}
}
