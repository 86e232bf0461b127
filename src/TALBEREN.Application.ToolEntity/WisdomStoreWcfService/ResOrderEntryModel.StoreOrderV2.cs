using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    public partial class ResOrderEntryModel
    {
        /// <summary>
        /// GoodsJson
        /// </summary>
        public string GoodsJson { get; set; }
        /// <summary>
        /// Parameters
        /// </summary>
        public string Parameters { get; set; }
    }
}
