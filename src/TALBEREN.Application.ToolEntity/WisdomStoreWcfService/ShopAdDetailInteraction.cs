using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 消费者互动
    /// </summary>
    public class ShopAdDetailInteraction
    {
        /// <summary>
        /// 文章ID
        /// </summary>
        public string ShopAdDetailId { get; set; }

        /// <summary>
        /// 互动类型（1 浏览，2 点赞，3 分享）
        /// </summary>
        public int InteractionType { get; set; }
    }
}
