using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 顾问-会员关联
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerkConsumerLink")]
    public partial class CustomerClerkConsumerLinkEntity
    {
        /// <summary>
        /// 关联ID
        /// </summary>
        [Key]
        public string CustomerClerkConsumerLinkId { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerId { get; set; }
        /// <summary>
        /// 原顾问ID
        /// </summary>
        public string OriginalId { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerClerkConsumerLinkId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerClerkConsumerLinkId = keyValue;
            this.ModifyDate = DateTime.Now;
        }
    }
}
