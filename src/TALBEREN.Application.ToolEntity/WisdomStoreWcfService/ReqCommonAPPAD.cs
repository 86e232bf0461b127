using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 公共广告查询
    /// </summary>
    public class ReqCommonAPPAD
    {
        /// <summary>
        /// 广告ID
        /// </summary>
        public string APPADId { get; set; }

        /// <summary>
        /// 全局标记
        /// </summary>
        public int? GlobalMark { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 链接类型
        /// </summary>
        public int? ADLinkMark { get; set; }

        /// <summary>
        /// 系统标记
        /// </summary>
        public int? SystemMark { get; set; }
    }
}
