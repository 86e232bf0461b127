using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 消费者收货地址
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerShippingAddress")]
    public partial class ConsumerShippingAddressEntity
    {
        #region 实体成员
        /// <summary>
        /// 地址ID
        /// </summary>
        [Key]
        public string ConsumerShippingAddressId { get; set; }
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerMainId { get; set; }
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
        /// 电话
        /// </summary>
        public string AcceptMobile { get; set; }
        /// <summary>
        /// 收货人
        /// </summary>
        public string AcceptName { get; set; }
        /// <summary>
        /// 地址分类
        /// </summary>
        public int? AddressCategory { get; set; }
        /// <summary>
        /// 默认标识
        /// </summary>
        public int? DefaultMark { get; set; }
        /// <summary>
        /// 标签（逗号分隔）
        /// </summary>
        public string Tags { get; set; }
        #endregion
    }
}
