using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 帮助中心列表请求
    /// </summary>
    public class ReqWinGetHelpNewsList : WcfBaseEntity
    {
        /// <summary>
        /// 分类
        /// </summary>
        public string Category { get; set; }
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword { get; set; }
        /// <summary>
        /// 分页
        /// </summary>
        public Learun.Util.Pagination Pagination { get; set; }
    }
}
