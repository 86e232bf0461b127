using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 推荐产品请求
    /// </summary>
    public class ReqWinProductTopList : WcfBaseEntity
    {
        /// <summary>
        /// 推荐编码
        /// </summary>
        public string EnCode { get; set; }
        /// <summary>
        /// 展示模式
        /// </summary>
        public int ViewModel { get; set; }
    }
}
