namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientCustomerClerkEntity
    {
        /// <summary>
        /// 顾问昵称
        /// </summary>
        public string Nickname { get; set; }
    }
}
