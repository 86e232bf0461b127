using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 镶嵌饰品库存
    /// </summary>
    public partial class ResInlayProductStock
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
    }
}
