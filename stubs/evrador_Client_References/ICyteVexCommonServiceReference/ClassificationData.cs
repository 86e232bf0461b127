// Stand-in for evrador_Client_References.ICyteVexCommonServiceReference (the ERP's common WCF service reference).
using System;
using System.Collections.Generic;

namespace evrador_Client_References.ICyteVexCommonServiceReference
{
    /// <summary>
    /// 行业分类
    /// </summary>
    public partial class ClassificationData
    {
        /// <summary>
        /// 分类
        /// </summary>
        public ResClassificationList[] ClassificationList { get; set; }
    }

    /// <summary>
    /// 行业分类项
    /// </summary>
    public partial class ResClassificationList
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        public string ClassificationId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ClassificationName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
