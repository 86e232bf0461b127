using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户门店收货地址
    /// </summary>
    public partial class ResCustomerShippingAddress
    {
        /// <summary>
        /// 地址ID
        /// </summary>
        public string ShippingAddressId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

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
        /// 默认标识
        /// </summary>
        public int? DefaultMark { get; set; }

        /// <summary>
        /// 街道
        /// </summary>
        public string AcceptStreet { get; set; }

        /// <summary>
        /// 标签（逗号分隔）
        /// </summary>
        public string Tags { get; set; }
    }
}
