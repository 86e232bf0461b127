using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员收货地址
    /// </summary>
    [Table("TJ_WisdomStore_ConsumerShippingAddress")]
    public partial class ConsumerShippingAddressEntity
    {
        /// <summary>
        /// 地址ID
        /// </summary>
        [Key]
        public string ConsumerShippingAddressId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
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
        /// 标签（逗号分隔）
        /// </summary>
        public string Tags { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 消费者ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.ConsumerShippingAddressId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.DeleteMark = this.DeleteMark ?? 0;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.ConsumerShippingAddressId = keyValue;
            this.ModifyDate = DateTime.Now;
        }
    }
}
