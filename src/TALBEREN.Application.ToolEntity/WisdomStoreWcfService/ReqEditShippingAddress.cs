using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改收货地址
    /// </summary>
    public partial class ReqEditShippingAddress
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 地址ID集合
        /// </summary>
        public List<string> ConsumerShippingAddressIds { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 地址内容
        /// </summary>
        public ResConsumerShippingAddress ShippingAddress { get; set; }
    }
}
