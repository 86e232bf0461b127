using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 公共广告列表查询
    /// </summary>
    public class ReqCommonAPPADList
    {
        /// <summary>
        /// 查询条件
        /// </summary>
        public ReqCommonAPPAD ReqCommonAPPAD { get; set; }

        /// <summary>
        /// 分页
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Pagination { get; set; }
    }
}
