using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResClassification
    /// </summary>
    public partial class ResClassification
    {
        /// <summary>
        /// ClassificationId
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// ClassificationName
        /// </summary>
        public string ClassificationName { get; set; }
    }
}
