using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 设备自检缓存
    /// </summary>
    public class SelfCheckModel
    {
        public string MachineId { get; set; }

        /// <summary>
        /// 自检日期
        /// </summary>
        public DateTime CheckDay { get; set; }

        /// <summary>
        /// 首次自检时间
        /// </summary>
        public DateTime CheckDate { get; set; }

        /// <summary>
        /// 自检次数
        /// </summary>
        public int CheckNums { get; set; }
    }
}
