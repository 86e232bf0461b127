using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// CategoryModel
    /// </summary>
    public partial class CategoryModel
    {
        /// <summary>
        /// EnCode
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// Title
        /// </summary>
        public string Title { get; set; }
    }
}
