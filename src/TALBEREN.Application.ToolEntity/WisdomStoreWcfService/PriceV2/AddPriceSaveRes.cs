using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商城V2价格体系列表
    /// </summary>
    public partial class AddPriceSaveRes
    {
        /// <summary>
        /// 当前启用的价格体系ID
        /// </summary>
        public string AddPriceSaveId { get; set; }
        /// <summary>
        /// 价格体系分组
        /// </summary>
        public List<AddPriceSaveOutput> AddPriceSave { get; set; }
    }
}
