using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResOrderEntryModel
    {
        /// <summary>
        /// 商品信息（JSON）
        /// </summary>
        public string GoodsJson { get; set; }

        /// <summary>
        /// 参数
        /// </summary>
        public string Parameters { get; set; }
    }
}
