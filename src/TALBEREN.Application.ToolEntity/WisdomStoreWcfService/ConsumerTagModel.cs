using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ConsumerTagModel
    /// </summary>
    public partial class ConsumerTagModel
    {
        /// <summary>
        /// Type
        /// </summary>
        public int? Type { get; set; }

        /// <summary>
        /// Tags
        /// </summary>
        public List<TagModel> Tags { get; set; }
    }
}
