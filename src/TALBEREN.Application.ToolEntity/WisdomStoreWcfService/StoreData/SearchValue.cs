using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchValue
    /// </summary>
    public class SearchValue
    {
        /// <summary>
        /// EndVallue
        /// </summary>
        public string EndVallue { get; set; }
        /// <summary>
        /// InputType
        /// </summary>
        public string InputType { get; set; }
        /// <summary>
        /// StartValue
        /// </summary>
        public string StartValue { get; set; }
    }
}
