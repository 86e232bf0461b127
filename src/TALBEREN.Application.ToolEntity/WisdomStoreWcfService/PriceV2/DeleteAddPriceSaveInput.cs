using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 删除价格体系请求
    /// </summary>
    public partial class DeleteAddPriceSaveInput
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
    }
}
