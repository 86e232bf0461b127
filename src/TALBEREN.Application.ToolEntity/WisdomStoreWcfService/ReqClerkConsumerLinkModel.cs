using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾问关联
    /// </summary>
    public partial class ReqClerkConsumerLinkModel
    {
        /// <summary>
        /// 微信唯一标识
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 顾问关联码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 上级会员微信唯一标识
        /// </summary>
        public string ConsumerCode { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Pagination Pagination { get; set; }
    }
}
