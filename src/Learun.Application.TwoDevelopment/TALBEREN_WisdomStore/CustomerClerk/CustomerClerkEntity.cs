using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店顾问
    /// </summary>
    [Table("TJ_WisdomStore_CustomerClerk")]
    public class CustomerClerkEntity
    {
        #region 实体成员
        /// <summary>
        /// 顾问ID
        /// </summary>
        [Key]
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string ClerkName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 微信唯一标识
        /// </summary>
        public string WechatId { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
