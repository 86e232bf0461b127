using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ClassificationModel
    /// </summary>
    public class ClassificationModel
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
