using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchExpendModel
    /// </summary>
    public partial class SearchExpendModel
    {
        /// <summary>
        /// BaotouRange
        /// </summary>
        public int BaotouRange { get; set; }
        /// <summary>
        /// WxPayMark
        /// </summary>
        public bool WxPayMark { get; set; }
    }
}
