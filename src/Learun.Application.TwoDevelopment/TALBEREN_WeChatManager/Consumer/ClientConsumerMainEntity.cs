using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WeChatManager
{
    /// <summary>
    /// 消费者
    /// </summary>
    [Table("TJ_WeChat_ClientConsumerMain")]
    public partial class ClientConsumerMainEntity
    {
        /// <summary>
        /// 消费者ID
        /// </summary>
        [Key]
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 微信标识
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string ConsumerCode { get; set; }

        /// <summary>
        /// 数字编号
        /// </summary>
        public int? ConsumerIntId { get; set; }

        /// <summary>
        /// 小程序主体ID
        /// </summary>
        public string CustomerAPPExpandId { get; set; }

        /// <summary>
        /// 标签名
        /// </summary>
        public string TagMainName { get; set; }
    }
}
