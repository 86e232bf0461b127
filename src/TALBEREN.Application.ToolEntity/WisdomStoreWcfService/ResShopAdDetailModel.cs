using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 门店导购文章
    /// </summary>
    public class ResShopAdDetailModel
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        public string ShopAdDetailId { get; set; }

        /// <summary>
        /// 类别ID
        /// </summary>
        public string ShopAdCategoryId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 浏览数
        /// </summary>
        public int VP { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        public int Likes { get; set; }

        /// <summary>
        /// 分享数
        /// </summary>
        public int Shares { get; set; }

        /// <summary>
        /// 浏览地址
        /// </summary>
        public string BrowseUrl { get; set; }
    }
}
