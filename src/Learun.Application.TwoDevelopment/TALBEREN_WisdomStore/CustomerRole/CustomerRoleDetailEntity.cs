using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户角色明细（门店开通状态）
    /// </summary>
    [Table("TJ_WisdomStore_CustomerRoleDetail")]
    public partial class CustomerRoleDetailEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string CustomerRoleDetailId { get; set; }

        /// <summary>
        /// 角色ID
        /// </summary>
        public string CustomerRoleId { get; set; }

        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? StatusMark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserName { get; set; }

        /// <summary>
        /// 审核状态（2 通过）
        /// </summary>
        public int? ExamineStatus { get; set; }
        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除
        /// </summary>
        public int? DeleteMark { get; set; }
    }
}
