
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员绑定顾问
    /// </summary>
    public partial class ReqCustomerClerkModel
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 顾问关联码
        /// </summary>
        public string EnCode { get; set; }
    }
}
