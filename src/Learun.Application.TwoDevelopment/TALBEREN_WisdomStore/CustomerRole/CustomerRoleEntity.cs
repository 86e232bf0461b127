using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色（频道）
    /// </summary>
    [Table("TJ_WisdomStore_CustomerRole")]
    public partial class CustomerRoleEntity
    {
        /// <summary>
        /// 角色ID
        /// </summary>
        [Key]
        public string CustomerRoleId { get; set; }

        /// <summary>
        /// 频道/角色编码
        /// </summary>
        public string ChannelId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string RoleName { get; set; }

        /// <summary>
        /// 默认状态
        /// </summary>
        public int? DefaultStatusMark { get; set; }
    }
}
