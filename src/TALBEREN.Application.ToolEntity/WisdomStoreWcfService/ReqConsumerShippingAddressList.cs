
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 收货地址查询
    /// </summary>
    public partial class ReqConsumerShippingAddressList
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 地址ID
        /// </summary>
        public string ConsumerShippingAddressId { get; set; }
        /// <summary>
        /// 默认标志
        /// </summary>
        public int? DefaultMark { get; set; }
        /// <summary>
        /// 地址类别
        /// </summary>
        public int? AddressCategory { get; set; }
        /// <summary>
        /// 搜索
        /// </summary>
        public string SearchString { get; set; }
    }
}
