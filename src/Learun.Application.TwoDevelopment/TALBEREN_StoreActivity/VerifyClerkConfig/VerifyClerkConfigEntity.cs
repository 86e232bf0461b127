/*
 * Maps one verification-rights setting to the TJ_StoreActivity_VerifyClerkConfig table. Each row
 * links a store customer to a clerk, with an enabled flag and a creation time. Create gives new
 * rows their id, creation time and enabled state.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 核销权限配置
    /// </summary>
    [Table("TJ_StoreActivity_VerifyClerkConfig")]
    public partial class VerifyClerkConfigEntity
    {
        #region 实体成员
        /// <summary>
        /// 配置ID
        /// </summary>
        [Key]
        public string VerifyClerkConfigId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 顾问ID
        /// </summary>
        public string CustomerClerkId { get; set; }
        /// <summary>
        /// 有效标志（1有核销权限）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion

        #region 扩展操作
        /// <summary>
        /// 新增调用
        /// </summary>
        public void Create()
        {
            // Create always overwrites the id with a new Guid, the time with now and EnabledMark
            // with 1. StoreVerifyClerkConfigBLL.SaveModel restores a caller's EnabledMark after
            // calling it.
            this.VerifyClerkConfigId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
            this.EnabledMark = 1;
        }
        #endregion
    }
}
