// Stand-in for the ERP's common API: one of its own tables, kept in the program's database.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// ERP账号PLUS会员
    /// </summary>
    [Table("Erp_AccountPlus")]
    public partial class ErpAccountPlusEntity
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        [Key]
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编号
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// PLUS会员标识
        /// </summary>
        public int? PlusMark { get; set; }
        /// <summary>
        /// 会员到期时间
        /// </summary>
        public DateTime? PlusEndDate { get; set; }
    }
}
