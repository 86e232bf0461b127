using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者
    /// </summary>
    public partial class ResConsumerMainModel
    {
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// OpenId
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string HeadImgUrl { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 标签名（逗号分隔）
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
    }
}
