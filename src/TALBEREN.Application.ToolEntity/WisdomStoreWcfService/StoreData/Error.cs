using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// Error
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Barcode
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// CartId
        /// </summary>
        public string CartId { get; set; }
        /// <summary>
        /// Code
        /// </summary>
        public int Code { get; set; }
        /// <summary>
        /// ErrorLevel
        /// </summary>
        public int ErrorLevel { get; set; }
        /// <summary>
        /// Msg
        /// </summary>
        public string Msg { get; set; }
    }
}
