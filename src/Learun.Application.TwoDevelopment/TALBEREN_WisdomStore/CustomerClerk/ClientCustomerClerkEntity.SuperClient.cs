using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问（门店客户服务用到的字段）
    /// </summary>
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 所属门店
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string Avatar { get; set; }

        /// <summary>
        /// 联系方式图片
        /// </summary>
        public string ResumeBackground { get; set; }

        /// <summary>
        /// 微信二维码
        /// </summary>
        public string WechatUrl { get; set; }
    }
}
