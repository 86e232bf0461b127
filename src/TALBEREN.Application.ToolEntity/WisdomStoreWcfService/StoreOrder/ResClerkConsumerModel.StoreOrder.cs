namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResClerkConsumerModel
    {
        /// <summary>
        /// 订单ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }
    }
}
