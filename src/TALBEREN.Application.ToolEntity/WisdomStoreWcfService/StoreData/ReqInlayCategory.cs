using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ReqInlayCategory
    /// </summary>
    public class ReqInlayCategory
    {
        /// <summary>
        /// CategoryId
        /// </summary>
        public string CategoryId { get; set; }
        /// <summary>
        /// DataType
        /// </summary>
        public int DataType { get; set; }
        /// <summary>
        /// MainStoneMark
        /// </summary>
        public int MainStoneMark { get; set; }
        /// <summary>
        /// Rows
        /// </summary>
        public int Rows { get; set; }
    }
}
