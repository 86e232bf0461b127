using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResSearchProductByPic
    /// </summary>
    public partial class ResSearchProductByPic
    {
        /// <summary>
        /// PicInfo
        /// </summary>
        public string PicInfo { get; set; }
        /// <summary>
        /// productList
        /// </summary>
        public List<ResProductList> productList { get; set; }
    }
}
