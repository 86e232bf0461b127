using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 价格体系分组
    /// </summary>
    public partial class AddPriceSaveOutput
    {
        /// <summary>
        /// 分组标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 价格体系
        /// </summary>
        public List<AddPriceSaveModel> AddPriceSaveList { get; set; }
    }
}
