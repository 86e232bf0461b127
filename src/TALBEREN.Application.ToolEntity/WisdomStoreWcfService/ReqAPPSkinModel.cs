using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 皮肤查询
    /// </summary>
    public class ReqAPPSkinModel
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 皮肤详情ID
        /// </summary>
        public string APPSkinDetailId { get; set; }

        /// <summary>
        /// 场景编号
        /// </summary>
        public List<string> ScenesIds { get; set; }
    }
}
