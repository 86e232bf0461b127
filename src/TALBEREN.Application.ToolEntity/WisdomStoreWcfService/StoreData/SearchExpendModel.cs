using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchExpendModel
    /// </summary>
    public class SearchExpendModel
    {
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// Four9ToThree9Mark
        /// </summary>
        public bool Four9ToThree9Mark { get; set; }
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
