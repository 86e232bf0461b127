using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 资讯内容
    /// </summary>
    public class ResActivityContentMain
    {
        /// <summary>
        /// 内容ID
        /// </summary>
        public string ActivityContentMainId { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        public string ActCodeNo { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 宽屏内容
        /// </summary>
        public string ContentWidth { get; set; }

        /// <summary>
        /// 窄屏内容
        /// </summary>
        public string ContentNarrow { get; set; }
    }
}
