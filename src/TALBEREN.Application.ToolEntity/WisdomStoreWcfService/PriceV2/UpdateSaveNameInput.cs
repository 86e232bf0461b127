using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改价格体系名称请求
    /// </summary>
    public partial class UpdateSaveNameInput
    {
        /// <summary>
        /// 价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string SaveName { get; set; }
    }
}
