using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 会员绑定顾问码记录
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerkLink")]
    public partial class CustomerClerkLinkEntity
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        [Key]
        public string CustomerClerkLinkId { get; set; }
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
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            this.CustomerClerkLinkId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        /// <summary>
        /// 编辑调用
        /// </summary>
        public void Modify(string keyValue)
        {
            this.CustomerClerkLinkId = keyValue;
        }
    }
}
