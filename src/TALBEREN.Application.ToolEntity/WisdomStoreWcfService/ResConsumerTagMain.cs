using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员标签详情
    /// </summary>
    public partial class ResConsumerTagMain
    {
        /// <summary>
        /// 标签ID
        /// </summary>
        public string ConsumerTagMainId { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagMainName { get; set; }
        /// <summary>
        /// 系统标签标志
        /// </summary>
        public int? SystemMark { get; set; }
        /// <summary>
        /// 会员数
        /// </summary>
        public int ConsumerCount { get; set; }
        /// <summary>
        /// 标签下的会员
        /// </summary>
        public List<ResConsumerMainModel> ConsumerList { get; set; }
    }
}
