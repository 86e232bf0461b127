using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 导购文章列表查询
    /// </summary>
    public class ReqShopAdDetailList
    {
        /// <summary>
        /// 类别ID
        /// </summary>
        public string ShopAdCategoryId { get; set; }

        /// <summary>
        /// 功能类型
        /// </summary>
        public int? FuncType { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        public string KeyWords { get; set; }

        /// <summary>
        /// 渠道
        /// </summary>
        public int? ChannelId { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
