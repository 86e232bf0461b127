using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问（门店客户服务用到的字段）
    /// </summary>
    public partial class ResCustomerClerkModel
    {
        /// <summary>
        /// 昵称（门店客户服务的写法）
        /// </summary>
        public string Nickname { get; set; }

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

        /// <summary>
        /// 置顶时间
        /// </summary>
        public DateTime? TopDate { get; set; }
    }
}
