using System.Collections.Generic;
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店客户账号
    /// </summary>
    public partial class ResCustomerModel
    {
        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 客户编码
        /// </summary>
        public string CustomerEnCode { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 所属机构管理员ID
        /// </summary>
        public string CustomerAdminMainId { get; set; }
        /// <summary>
        /// 待确认订单数
        /// </summary>
        public int ConfirmOrderCnt { get; set; }
        /// <summary>
        /// 累计订单数
        /// </summary>
        public int CumulativeOrdersCnt { get; set; }
        /// <summary>
        /// 累计成交顾客数
        /// </summary>
        public int CumulativeConsumersCnt { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
