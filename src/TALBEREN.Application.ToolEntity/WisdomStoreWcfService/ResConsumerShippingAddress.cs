using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者收货地址
    /// </summary>
    public partial class ResConsumerShippingAddress
    {
        /// <summary>
        /// 省
        /// </summary>
        public string AcceptProvince { get; set; }

        /// <summary>
        /// 市
        /// </summary>
        public string AcceptCity { get; set; }

        /// <summary>
        /// 区
        /// </summary>
        public string AcceptCounty { get; set; }

        /// <summary>
        /// 详细地址
        /// </summary>
        public string AcceptAddress { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string AcceptMobile { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public int? CategoryId { get; set; }

        /// <summary>
        /// 地址分类
        /// </summary>
        public int? AddressCategory { get; set; }

        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }

        /// <summary>
        /// 默认标识
        /// </summary>
        public int? DefaultMark { get; set; }

        /// <summary>
        /// 地址ID
        /// </summary>
        public string ConsumerShippingAddressId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string[] Tags { get; set; }
    }
}
