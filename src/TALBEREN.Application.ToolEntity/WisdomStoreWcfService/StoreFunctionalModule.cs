using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能模块
    /// </summary>
    public class StoreFunctionalModule
    {
        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值（地址）
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 功能方式
        /// </summary>
        public int? FunctionalMode { get; set; }
    }
}
