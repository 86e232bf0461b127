using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerClerkEntity
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerk")]
    public class CustomerClerkEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// UniqueId
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// RealName
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }
    }
}
