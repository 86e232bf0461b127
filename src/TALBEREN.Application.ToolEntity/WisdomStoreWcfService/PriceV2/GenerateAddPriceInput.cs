using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 生成价格体系请求
    /// </summary>
    public partial class GenerateAddPriceInput
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string SaveName { get; set; }
    }
}
