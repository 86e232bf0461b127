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
        /// 阅读数
        /// </summary>
        public int? ReadCount { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        public int? LikeCount { get; set; }

        /// <summary>
        /// 分享数
        /// </summary>
        public int? ShareCount { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }
}
