using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户管理员账户
    /// </summary>
    [Table("TJ_WisdomStore_CustomerAdminMain")]
    public class CustomerAdminMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 管理员账户ID
        /// </summary>
        [Key]
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        #endregion
    }
}
