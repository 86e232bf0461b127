namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    public partial class ClientConsumerMainEntity
    {
        /// <summary>
        /// 专属顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
    }
}
