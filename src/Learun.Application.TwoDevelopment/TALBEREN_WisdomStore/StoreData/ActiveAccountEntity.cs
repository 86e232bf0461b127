using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// ActiveAccountEntity
    /// </summary>
    [Table("TJ_WisdomStore_ActiveAccount")]
    public class ActiveAccountEntity
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Key]
        public string ActiveAccountId { get; set; }
        /// <summary>
        /// Category
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// EnabledMark
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// GoldScore
        /// </summary>
        public int? GoldScore { get; set; }
        /// <summary>
        /// Integral
        /// </summary>
        public int? Integral { get; set; }
        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// VisitId
        /// </summary>
        public string VisitId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #region 扩展操作
        /// <summary>
        /// 新增调用：生成主键，填写创建时间
        /// </summary>
        public void Create()
        {
            this.ActiveAccountId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
