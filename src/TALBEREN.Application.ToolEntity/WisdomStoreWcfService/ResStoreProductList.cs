using System;
using System.Collections.Generic;
namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 浏览商品详情
    /// </summary>
    public partial class ResStoreProductList
    {
        /// <summary>
        /// 商品
        /// </summary>
        public ResProductList WinProduct { get; set; }

        /// <summary>
        /// 浏览时间
        /// </summary>
        public string CreateDate { get; set; }
    }
}
