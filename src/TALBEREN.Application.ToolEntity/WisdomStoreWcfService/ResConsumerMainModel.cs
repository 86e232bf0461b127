using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员信息
    /// </summary>
    public partial class ResConsumerMainModel
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 微信唯一标识
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 会员编码
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImgUrl { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 标签名称（逗号分隔）
        /// </summary>
        public string TagMainName { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// 标签颜色
        /// </summary>
        public List<NormalTag> TagColorList { get; set; }

        /// <summary>
        /// 专属顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 顾问联系人
        /// </summary>
        public string Contact { get; set; }
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string ClerkNickname { get; set; }
        /// <summary>
        /// 顾问手机号
        /// </summary>
        public string ClerkMobile { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
