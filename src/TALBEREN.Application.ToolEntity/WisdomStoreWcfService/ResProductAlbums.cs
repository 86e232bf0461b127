using System;
using System.Collections.Generic;
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品相册
    /// </summary>
    public partial class ResProductAlbums
    {
        /// <summary>
        /// ProductIntId
        /// </summary>
        public int ProductIntId { get; set; }
        /// <summary>
        /// TagItemId
        /// </summary>
        public string TagItemId { get; set; }
        /// <summary>
        /// ProductId
        /// </summary>
        public string ProductId { get; set; }
    }
}
