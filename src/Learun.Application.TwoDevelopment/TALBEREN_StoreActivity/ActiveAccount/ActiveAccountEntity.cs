using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 活动账户
    /// </summary>
    [Table("TJ_StoreActivity_ActiveAccount")]
    public partial class ActiveAccountEntity
    {
        #region 实体成员
        /// <summary>
        /// 账户ID
        /// </summary>
        [Key]
        public string AccountId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 账户类别（1现享 2会员）
        /// </summary>
        public int? Category { get; set; }
        /// <summary>
        /// 访问者ID
        /// </summary>
        public string VisitId { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 金豆
        /// </summary>
        public decimal? GoldScore { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public int? Integral { get; set; }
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
            this.AccountId = Guid.NewGuid().ToString();
            this.CreateDate = DateTime.Now;
        }
        #endregion
    }
}
