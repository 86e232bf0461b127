using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResFeatureChannel
    /// </summary>
    public partial class ResFeatureChannel
    {
        /// <summary>
        /// ChannelKey
        /// </summary>
        public string ChannelKey { get; set; }
        /// <summary>
        /// ModuleModelDatas
        /// </summary>
        public List<ModuleModelData> ModuleModelDatas { get; set; }
        /// <summary>
        /// ChannelName
        /// </summary>
        public string ChannelName { get; set; }
    }
}
