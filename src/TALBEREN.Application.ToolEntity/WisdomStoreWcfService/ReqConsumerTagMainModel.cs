using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 新增、修改、移除标签，编辑客户
    /// </summary>
    public class ReqConsumerTagMainModel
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
        /// 显示标记
        /// </summary>
        public int? ShowMark { get; set; }

        /// <summary>
        /// 删除标记（1 删除标签）
        /// </summary>
        public int? DeleteMark { get; set; }

        /// <summary>
        /// 客户
        /// </summary>
        public List<string> ConsumerMainIds { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

        /// <summary>
        /// 客户（编辑客户时）
        /// </summary>
        public string ConsumerMainId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }

        /// <summary>
        /// 手机号
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string RealName { get; set; }

        /// <summary>
        /// 客户的标签ID
        /// </summary>
        public List<string> Tags { get; set; }
    }
}
