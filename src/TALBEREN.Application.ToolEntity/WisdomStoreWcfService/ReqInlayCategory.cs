using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayCategory
    /// </summary>
    public partial class ReqInlayCategory
    {
        /// <summary>
        /// DataType
        /// </summary>
        public int? DataType { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
