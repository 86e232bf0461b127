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
        /// <summary>
        /// 账号编码（ERP 账号表的写法）
        /// </summary>
        public string Encode { get; set; }
        /// <summary>
        /// 在线标识
        /// </summary>
        public string OnlineMark { get; set; }
        /// <summary>
        /// 授权校验标识
        /// </summary>
        public int? LicenseCheckMark { get; set; }
        /// <summary>
        /// PLUS试用标识
        /// </summary>
        public int? PlusTestMark { get; set; }
        /// <summary>
        /// 批发PLUS显示克重标识
        /// </summary>
        public int PFPlusShowGoldWeightMark { get; set; }
    }
}
