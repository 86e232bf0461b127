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
        /// <summary>
        /// ImageUrl
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// SortCode
        /// </summary>
        public int SortCode { get; set; }
    }
}
