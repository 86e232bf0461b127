using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerApiLogEntity
    /// </summary>
    [Table("TJ_WisdomStore_CustomerApiLog")]
    public partial class CustomerApiLogEntity : WisdomStoreEntityBase
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// StoreCustomerId
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// WechatId
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// ApiLogId
        /// </summary>
        public string ApiLogId { get; set; }
        /// <summary>
        /// ApiCode
        /// </summary>
        public string ApiCode { get; set; }
        /// <summary>
        /// WechatNickName
        /// </summary>
        public string WechatNickName { get; set; }
        /// <summary>
        /// KeyData
        /// </summary>
        public string KeyData { get; set; }
    }
}
