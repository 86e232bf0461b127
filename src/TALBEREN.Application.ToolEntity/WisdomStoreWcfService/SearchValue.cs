using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchValue
    /// </summary>
    public partial class SearchValue
    {
        /// <summary>
        /// StartValue
        /// </summary>
        public string StartValue { get; set; }
        /// <summary>
        /// EndVallue
        /// </summary>
        public string EndVallue { get; set; }
        /// <summary>
        /// InputType
        /// </summary>
        public string InputType { get; set; }
    }
}
