using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 修改皮肤
    /// </summary>
    public class ReqCommonAPPSkin
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 皮肤名称
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 全局背景
        /// </summary>
        public string GlobalBackground { get; set; }

        /// <summary>
        /// 皮肤详情
        /// </summary>
        public List<ResCommonAPPSkinDetail> ResCommonAPPSkinDetails { get; set; }
    }
}
