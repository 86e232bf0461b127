using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 文章互动的缓存计数
    /// </summary>
    public class ShopAdDetailRedisModel
    {
        /// <summary>
        /// 浏览次数
        /// </summary>
        public int BrowseCount { get; set; }

        /// <summary>
        /// 点赞数
        /// </summary>
        public int LikeCount { get; set; }

        /// <summary>
        /// 分享数
        /// </summary>
        public int SharesCount { get; set; }

        /// <summary>
        /// 开始计数时间
        /// </summary>
        public DateTime? RedisTime { get; set; }
    }
}
