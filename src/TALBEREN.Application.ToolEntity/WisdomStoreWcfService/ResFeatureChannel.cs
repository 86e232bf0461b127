using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 功能频道
    /// </summary>
    public class ResFeatureChannel
    {
        /// <summary>
        /// 频道名称
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 模块
        /// </summary>
        public List<ModuleModelData> ModuleModelDatas { get; set; }
    }
}
