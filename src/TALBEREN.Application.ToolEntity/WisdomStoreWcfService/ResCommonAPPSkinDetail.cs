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

        /// <summary>
        /// 明细ID
        /// </summary>
        public string APPSkinDetailId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }
        /// <summary>
        /// 场景名称
        /// </summary>
        public string ScenesName { get; set; }

        /// <summary>
        /// 皮肤模式
        /// </summary>
        public int? SkinModel { get; set; }

        /// <summary>
        /// 皮肤值
        /// </summary>
        public string SkinValue { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 品牌定制（不可修改）
        /// </summary>
        public bool BrandMark { get; set; }
    }
}
