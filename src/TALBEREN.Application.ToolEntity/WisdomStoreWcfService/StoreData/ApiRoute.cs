using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 快递接口数据 ApiRoute
    /// </summary>
    public class ApiRoute
    {
        /// <summary>
        /// acceptTime
        /// </summary>
        public string acceptTime { get; set; }
        /// <summary>
        /// remark
        /// </summary>
        public string remark { get; set; }
        /// <summary>
        /// opCode
        /// </summary>
        public string opCode { get; set; }
    }
}
