// Stand-in for the ERP's wallet API (CyteVex, reached over HTTP at CyteVexWalletApiUrl): WalletBalanceLogEntity, the
// wallet's own table of balance changes, in the same SQLite database.
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace CyteVex.WalletApi
{
    /// <summary>
    /// 钱包流水
    /// </summary>
    [Table("CyteVex_WalletBalanceLog")]
    public class WalletBalanceLogEntity
    {
        /// <summary>
        /// 流水ID
        /// </summary>
        [Key]
        public string BalanceLogId { get; set; }
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 变动类型（1 充值 2 扣款）
        /// </summary>
        public int? ChangeAction { get; set; }
        /// <summary>
        /// 变动金额
        /// </summary>
        public decimal? ChangeAmount { get; set; }
        /// <summary>
        /// 变动后余额
        /// </summary>
        public decimal? Balance { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
