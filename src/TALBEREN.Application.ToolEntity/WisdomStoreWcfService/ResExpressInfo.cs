using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResExpressInfo
    /// </summary>
    public partial class ResExpressInfo
    {
        /// <summary>
        /// ExpInfoNo
        /// </summary>
        public string ExpInfoNo { get; set; }
        /// <summary>
        /// ExpInfoTel
        /// </summary>
        public string ExpInfoTel { get; set; }
        /// <summary>
        /// ExpInfoStatus
        /// </summary>
        public string ExpInfoStatus { get; set; }
        /// <summary>
        /// ExpSpellName
        /// </summary>
        public string ExpSpellName { get; set; }
        /// <summary>
        /// ExpTextName
        /// </summary>
        public string ExpTextName { get; set; }
        /// <summary>
        /// UpdateTime
        /// </summary>
        public string UpdateTime { get; set; }
        /// <summary>
        /// ExpInfo
        /// </summary>
        public List<ExpInfo> ExpInfo { get; set; }
    }
}
