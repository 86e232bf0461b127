using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 金特色品类
    /// </summary>
    public class ResWinClassificationList
    {
        /// <summary>
        /// 品类主键
        /// </summary>
        public string ClassificationId { get; set; }
        /// <summary>
        /// 品类名称
        /// </summary>
        public string ClassificationName { get; set; }
        /// <summary>
        /// 图片地址
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 产品数
        /// </summary>
        public int Nums { get; set; }
    }
}
