using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// SearchProductByPicModel
    /// </summary>
    public partial class SearchProductByPicModel
    {
        /// <summary>
        /// Auctions
        /// </summary>
        public List<SearchProductByPicAuction> Auctions { get; set; }
        /// <summary>
        /// PicInfo
        /// </summary>
        public string PicInfo { get; set; }
    }
}
