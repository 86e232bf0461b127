using System;
using System.Collections.Generic;
using TALBEREN.Application.ToolEntity.Common;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店收货地址
    /// </summary>
    public partial class ResCustomerShippingAddress
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        public string CategoryId { get; set; }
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
        public int DefaultMark { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string Tags { get; set; }
    }
}
