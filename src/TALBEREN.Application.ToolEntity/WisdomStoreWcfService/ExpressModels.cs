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
        /// 单号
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
        /// 快递拼音
        /// </summary>
        public string ExpSpellName { get; set; }

        /// <summary>
        /// 快递名称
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

    /// <summary>
    /// 物流轨迹
    /// </summary>
    public partial class ExpInfo
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Context { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}
