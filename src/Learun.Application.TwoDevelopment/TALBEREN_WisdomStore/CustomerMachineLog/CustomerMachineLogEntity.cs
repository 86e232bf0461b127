using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店设备自检日志
    /// </summary>
    [Table("TJ_WisdomStore_CustomerMachineLog")]
    public class CustomerMachineLogEntity
    {
        #region 实体成员
        /// <summary>
        /// 日志ID
        /// </summary>
        [Key]
        public string CustomerMachineLogId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }
        /// <summary>
        /// 在线标志
        /// </summary>
        public int? OnlineMark { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public string ErrorCode { get; set; }
        /// <summary>
        /// 信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
