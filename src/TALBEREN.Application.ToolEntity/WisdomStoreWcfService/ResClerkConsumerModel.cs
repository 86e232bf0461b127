using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户及其顾问
    /// </summary>
    public class ResClerkConsumerModel
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 客户OpenId
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 客户昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string ClerkNickname { get; set; }

        /// <summary>
        /// 顾问手机号
        /// </summary>
        public string ClerkMobile { get; set; }

        /// <summary>
        /// 顾问所属门店
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 顾问微信二维码
        /// </summary>
        public string WechatUrl { get; set; }

        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
