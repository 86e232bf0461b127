using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// CustomerRoleEntity
    /// </summary>
    [Table("STORE_CustomerRole")]
    public class CustomerRoleEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerRoleId { get; set; }
            /// <summary>
        /// StatusMark
        /// </summary>
        public int? StatusMark { get; set; }
}
}
