using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 编辑顾问
    /// </summary>
    public class ReqEditClerkModel
    {
        /// <summary>
        /// 顾问
        /// </summary>
        public ResCustomerClerkModel CustomerClerkModel { get; set; }
    }
}
