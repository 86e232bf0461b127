using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 物流信息
    /// </summary>
    public partial class ResExpressInfo
    {
        /// <summary>
        /// 运单号
        /// </summary>
        public string ExpInfoNo { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        public string ExpInfoTel { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string ExpInfoStatus { get; set; }

        /// <summary>
        /// 快递公司编码
        /// </summary>
        public string ExpSpellName { get; set; }

        /// <summary>
        /// 快递公司
        /// </summary>
        public string ExpTextName { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime { get; set; }

        /// <summary>
        /// 轨迹
        /// </summary>
        public List<ExpInfo> ExpInfo { get; set; }
    }
}
