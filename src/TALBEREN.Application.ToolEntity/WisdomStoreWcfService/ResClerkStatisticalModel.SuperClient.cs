using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问会员统计（门店客户服务用到的字段）
    /// </summary>
    public partial class ResClerkStatisticalModel
    {
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }

        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// 会员数
        /// </summary>
        public int ConsumerCount { get; set; }

        /// <summary>
        /// 会员
        /// </summary>
        public List<ResConsumerMainModel> ConsumerList { get; set; }
    }
}
