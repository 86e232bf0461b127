using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 功能配置
    /// </summary>
    [Table("TJ_WisdomStore_FunctionalConfig")]
    public partial class FunctionalConfigEntity
    {
        /// <summary>
        /// 功能ID
        /// </summary>
        [Key]
        public string FunctionalConfigId { get; set; }

        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleConfigId { get; set; }

        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelKey { get; set; }

        /// <summary>
        /// 模块编码
        /// </summary>
        public string ModuleCode { get; set; }

        /// <summary>
        /// 功能编码
        /// </summary>
        public string FunctionalCode { get; set; }

        /// <summary>
        /// 功能名称
        /// </summary>
        public string FunctionalName { get; set; }

        /// <summary>
        /// 功能值
        /// </summary>
        public string FunctionalValue { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 功能方式
        /// </summary>
        public int? FunctionalMode { get; set; }

        /// <summary>
        /// 有效
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 企业版专用
        /// </summary>
        public int? PlusMark { get; set; }

        /// <summary>
        /// 应用项目
        /// </summary>
        public int? AppProjectId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
