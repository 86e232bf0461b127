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
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// Rows
        /// </summary>
        public int Rows { get; set; }
    }
}
