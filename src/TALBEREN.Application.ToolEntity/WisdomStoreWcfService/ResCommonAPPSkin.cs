using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 客户应用皮肤
    /// </summary>
    public partial class ResCommonAPPSkin
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// SystemMark
        /// </summary>
        public int? SystemMark { get; set; }
    }
}
