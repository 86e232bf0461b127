/*
 * A store device record. It holds the device's identity (MachineId, the device code and the
 * system-generated EnCode), its name, model, system version and app version, and the store
 * customer it belongs to. It also keeps the enabled and online flags, the time of the last
 * self-check and a free description. It is a property bag with no logic.
 */
using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店设备信息
    /// </summary>
    public class ResMachineMain
    {
        public string MachineId { get; set; }

        /// <summary>
        /// 设备码
        /// </summary>
        public string MachineCode { get; set; }

        /// <summary>
        /// 设备编号（系统生成）
        /// </summary>
        public string EnCode { get; set; }

        public string MachineName { get; set; }

        public string MachineModel { get; set; }

        public string SystemVersion { get; set; }

        public string AppVersion { get; set; }

        /// <summary>
        /// The ID of the store customer that owns this device.
        /// </summary>
        public string StoreCustomerId { get; set; }

        /// <summary>
        /// 有效标志
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 在线标志
        /// </summary>
        public int? OnlineMark { get; set; }

        /// <summary>
        /// 最后自检时间
        /// </summary>
        public DateTime? AutoCheckLastDate { get; set; }

        public string Description { get; set; }

        public DateTime? CreateDate { get; set; }
    }
}
