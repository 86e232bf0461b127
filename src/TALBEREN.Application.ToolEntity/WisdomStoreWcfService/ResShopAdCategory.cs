using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店小程序类别
    /// </summary>
    public class ResShopAdCategory
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string ShopAdCategoryId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string CategoryTitle { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string CategoryPictureUrl { get; set; }
    }
}
