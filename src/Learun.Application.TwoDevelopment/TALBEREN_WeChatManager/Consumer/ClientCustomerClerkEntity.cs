using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    [Table("TJ_WeChat_ClientCustomerClerk")]
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string ClerkName { get; set; }

        /// <summary>
        /// 微信标识
        /// </summary>
        public string WechatId { get; set; }
    }
}
