using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 收货地址
    /// </summary>
    public partial class ReqConsumerShippingAddress
    {
        /// <summary>
        /// 会员微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 收货人手机
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// 省
        /// </summary>
        public string AcceptProvince { get; set; }
        /// <summary>
        /// 市
        /// </summary>
        public string AcceptCity { get; set; }
        /// <summary>
        /// 区县
        /// </summary>
        public string AcceptCounty { get; set; }
        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }
        /// <summary>
        /// 详细地址
        /// </summary>
        public string AcceptAddress { get; set; }
        /// <summary>
        /// 默认标志
        /// </summary>
        public int? DefaultMark { get; set; }
        /// <summary>
        /// 地址类别
        /// </summary>
        public int? AddressCategory { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public List<string> Tags { get; set; }
    }
}
