using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 通用配置项
    /// </summary>
    public partial class ResConfigDetailModel
    {
        /// <summary>
        /// 配置项ID
        /// </summary>
        public string ConfigDetailId { get; set; }

        /// <summary>
        /// 配置类别
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 配置编码
        /// </summary>
        public string ConfigCode { get; set; }

        /// <summary>
        /// 配置名称
        /// </summary>
        public string ConfigName { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 参数编码
        /// </summary>
        public string ParameterCode { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public string ParameterValue { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 关联功能
        /// </summary>
        public FunctionalModule FunctionalModule { get; set; }
    }
}
