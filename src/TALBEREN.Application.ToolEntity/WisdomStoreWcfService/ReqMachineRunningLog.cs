using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备运行日志上传
    /// </summary>
    public class ReqMachineRunningLog
    {
        /// <summary>
        /// 设备ID
        /// </summary>
        public string MachineId { get; set; }

        /// <summary>
        /// 运行时间区间
        /// </summary>
        public List<RunningModel> RunningModels { get; set; }
    }

    /// <summary>
    /// 运行时间区间
    /// </summary>
    public class RunningModel
    {
        /// <summary>
        /// 开始时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string StartDate { get; set; }

        /// <summary>
        /// 结束时间（yyyy-MM-dd HH:mm:ss）
        /// </summary>
        public string EndDate { get; set; }
    }
}
