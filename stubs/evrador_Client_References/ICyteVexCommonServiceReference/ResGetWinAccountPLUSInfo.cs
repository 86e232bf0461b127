// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common API service reference): a data contract that it answers and the product names from TALBEREN.Application.ToolEntity.
using System;

namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 账号PLUS会员信息
    /// </summary>
    public partial class ResGetWinAccountPLUSInfo
    {
        /// <summary>
        /// 客户ID
        /// </summary>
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
