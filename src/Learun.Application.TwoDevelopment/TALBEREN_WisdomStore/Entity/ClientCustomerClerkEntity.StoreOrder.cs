namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string Nickname { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }
    }
}
