using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 门店设备
    /// </summary>
    [Table("TJ_WisdomStore_MachineMain")]
    public class MachineMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 设备ID
        /// </summary>
        [Key]
        public string MachineId { get; set; }
        /// <summary>
        /// 设备码（设备唯一标识）
        /// </summary>
        public string MachineCode { get; set; }
        /// <summary>
        /// 设备编号（系统生成，6位）
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 设备名称
        /// </summary>
        public string MachineName { get; set; }
        /// <summary>
        /// 设备型号
        /// </summary>
        public string MachineModel { get; set; }
        /// <summary>
        /// 系统版本
        /// </summary>
        public string SystemVersion { get; set; }
        /// <summary>
        /// 应用版本
        /// </summary>
        public string AppVersion { get; set; }
        /// <summary>
        /// 所属门店客户ID
        /// </summary>
        public string StoreCustomerId { get; set; }
        /// <summary>
        /// 有效标志（1有效 0无效）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 在线标志（1在线 0离线）
        /// </summary>
        public int? OnlineMark { get; set; }
        /// <summary>
        /// 审核标志（1已审核，可登录）
        /// </summary>
        public int? CheckMark { get; set; }
        /// <summary>
        /// 最后自检时间
        /// </summary>
        public DateTime? AutoCheckLastDate { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 修改人ID
        /// </summary>
        public string ModifyUserId { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserName { get; set; }
        #endregion
    }
}
