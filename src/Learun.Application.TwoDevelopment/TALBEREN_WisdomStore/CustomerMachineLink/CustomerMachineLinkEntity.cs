using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店与设备的关联
    /// </summary>
    [Table("TJ_WisdomStore_CustomerMachineLink")]
    public class CustomerMachineLinkEntity
    {
        #region 实体成员
        /// <summary>
        /// 关联ID
        /// </summary>
        [Key]
        public string CustomerMachineLinkId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }
        /// <summary>
        /// 关联分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 有效标志（1有效 0无效）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        #endregion
    }
}
