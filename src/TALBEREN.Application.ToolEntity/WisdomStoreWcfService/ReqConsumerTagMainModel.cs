using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 会员/标签编辑
    /// </summary>
    public partial class ReqConsumerTagMainModel
    {
        /// <summary>
        /// 顾问微信唯一标识
        /// </summary>
        public string UniqueId { get; set; }
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
        /// <summary>
        /// 标签ID
        /// </summary>
        public string ConsumerTagMainId { get; set; }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string TagMainName { get; set; }
        /// <summary>
        /// 会员ID
        /// </summary>
        public string ConsumerMainId { get; set; }
        /// <summary>
        /// 会员ID集合
        /// </summary>
        public List<string> ConsumerMainIds { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }
        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 标签ID集合
        /// </summary>
        public List<string> Tags { get; set; }
    }
}
