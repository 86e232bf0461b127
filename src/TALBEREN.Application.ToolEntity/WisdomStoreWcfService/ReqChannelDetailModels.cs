using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 编辑频道活动列表
    /// </summary>
    public class ReqChannelDetailModels
    {
        /// <summary>
        /// 频道活动列表
        /// </summary>
        public List<ResChannelDetailModel> ResChannelDetailModels { get; set; }
    }
}
