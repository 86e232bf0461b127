using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问
    /// </summary>
    public class ResCustomerClerkModel
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 顾问编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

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
        /// 关联的小程序用户
        /// </summary>
        public string WechatId { get; set; }

        /// <summary>
        /// 属性
        /// </summary>
        public string Attributes { get; set; }

        /// <summary>
        /// 置顶
        /// </summary>
        public int TopMark { get; set; }

        /// <summary>
        /// 置顶时间
        /// </summary>
        public DateTime? TopDate { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
