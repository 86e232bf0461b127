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
        /// Four9ToThree9Mark
        /// </summary>
        public bool Four9ToThree9Mark { get; set; }
        /// <summary>
        /// CustomerId
        /// </summary>
        public string CustomerId { get; set; }
    }
}
