using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户权限
    /// </summary>
    [Table("TJ_WisdomStore_CustomerRole")]
    public partial class CustomerRoleEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerRoleId { get; set; }
    }
}
