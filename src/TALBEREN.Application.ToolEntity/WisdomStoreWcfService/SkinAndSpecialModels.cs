using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 专区请求
    /// </summary>
    public partial class ReqSpecialMainModel
    {
        /// <summary>
        /// 专区ID
        /// </summary>
        public string SpecialMainId { get; set; }
    }

    /// <summary>
    /// 专区类型
    /// </summary>
    public partial class ResSpecialTypeModel
    {
        /// <summary>
        /// 类型ID
        /// </summary>
        public string SpecialTypeId { get; set; }

        /// <summary>
        /// 专区ID
        /// </summary>
        public string SpecialMainId { get; set; }

        /// <summary>
        /// 频道
        /// </summary>
        public string ChannelCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string TypeName { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
