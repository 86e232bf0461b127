using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResConsumerMainModel
    /// </summary>
    public partial class ResConsumerMainModel
    {
        /// <summary>
        /// NickName
        /// </summary>
        public string NickName { get; set; }
        /// <summary>
        /// Mobile
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// ConsumerMainId
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// TagMainName
        /// </summary>
        public string TagMainName { get; set; }
        /// <summary>
        /// Tags
        /// </summary>
        public string[] Tags { get; set; }
        /// <summary>
        /// TagColorList
        /// </summary>
        public List<NormalTag> TagColorList { get; set; }
    }
}
