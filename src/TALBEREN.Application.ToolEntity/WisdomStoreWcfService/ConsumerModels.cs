using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者
    /// </summary>
    public partial class ResConsumerMainModel
    {
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 微信标识
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string ConsumerCode { get; set; }

        /// <summary>
        /// 标签名（逗号分隔）
        /// </summary>
        public string TagMainName { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string[] Tags { get; set; }

        /// <summary>
        /// 标签颜色
        /// </summary>
        public List<NormalTag> TagColorList { get; set; }
    }

    /// <summary>
    /// 收货地址
    /// </summary>
    public partial class ResConsumerShippingAddress
    {
        /// <summary>
        /// 地址ID
        /// </summary>
        public string ConsumerShippingAddressId { get; set; }

        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }

        /// <summary>
        /// 电话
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
        /// 区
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
        /// 默认
        /// </summary>
        public int DefaultMark { get; set; }

        /// <summary>
        /// 地址类别
        /// </summary>
        public int AddressCategory { get; set; }

        /// <summary>
        /// 类别ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string[] Tags { get; set; }
    }

    /// <summary>
    /// 门店收货地址
    /// </summary>
    public partial class ResCustomerShippingAddress
    {
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }

        /// <summary>
        /// 电话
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
        /// 区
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
        /// 默认
        /// </summary>
        public int DefaultMark { get; set; }

        /// <summary>
        /// 类别ID
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 标签（逗号分隔）
        /// </summary>
        public string Tags { get; set; }
    }

    /// <summary>
    /// 消费者标签组
    /// </summary>
    public partial class ConsumerTagModel
    {
        /// <summary>
        /// 类型（1 标签，2 品类）
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public List<TagModel> Tags { get; set; }
    }

    /// <summary>
    /// 标签项
    /// </summary>
    public partial class TagModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Value { get; set; }
    }
}
