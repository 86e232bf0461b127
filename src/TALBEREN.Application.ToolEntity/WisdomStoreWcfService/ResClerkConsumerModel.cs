
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 顾客与专属顾问
    /// </summary>
    public partial class ResClerkConsumerModel
    {
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 会员昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 会员手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 顾问ID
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
    }
}
