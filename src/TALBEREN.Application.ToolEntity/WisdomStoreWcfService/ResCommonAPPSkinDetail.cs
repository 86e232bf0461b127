using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 应用皮肤明细
    /// </summary>
    public partial class ResCommonAPPSkinDetail
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 场景
        /// </summary>
        public string ScenesId { get; set; }

        /// <summary>
        /// 值A
        /// </summary>
        public string ValueA { get; set; }

        /// <summary>
        /// 值B
        /// </summary>
        public string ValueB { get; set; }

        /// <summary>
        /// 值C
        /// </summary>
        public string ValueC { get; set; }

        /// <summary>
        /// 值D
        /// </summary>
        public string ValueD { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }
}
