using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户功能权限
    /// </summary>
    [Table("TJ_WisdomStore_CustomerRole")]
    public partial class CustomerRoleEntity
    {
        #region 实体成员
        /// <summary>
        /// 权限ID
        /// </summary>
        [Key]
        public string CustomerRoleId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 功能标识
        /// </summary>
        public string ChannelId { get; set; }
        /// <summary>
        /// 状态（1开通 0关闭）
        /// </summary>
        public int? StatusMark { get; set; }
        #endregion
    }
}
