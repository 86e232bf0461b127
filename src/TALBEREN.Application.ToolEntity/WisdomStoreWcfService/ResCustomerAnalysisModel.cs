using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户统计
    /// </summary>
    public class ResCustomerAnalysisModel
    {
        /// <summary>
        /// 访客ID
        /// </summary>
        public string VisitorId { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 顾问
        /// </summary>
        public string ClerkNickName { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 浏览量
        /// </summary>
        public int Pageviews { get; set; }

        /// <summary>
        /// 最近访问时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
