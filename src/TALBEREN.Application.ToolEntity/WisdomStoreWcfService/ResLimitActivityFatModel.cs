using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// ResLimitActivityFatModel
    /// </summary>
    public partial class ResLimitActivityFatModel
    {
        /// <summary>
        /// SpecialMainModel
        /// </summary>
        public ResSpecialMainModel SpecialMainModel { get; set; }
        /// <summary>
        /// SpecialStyleMainModel
        /// </summary>
        public ResSpecialStyleMainModel SpecialStyleMainModel { get; set; }
        /// <summary>
        /// TotalCount
        /// </summary>
        public int? TotalCount { get; set; }
        /// <summary>
        /// ProductInfoList
        /// </summary>
        public List<ProductConfigInfo> ProductInfoList { get; set; }
    }
}
