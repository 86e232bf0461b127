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
        /// 图片
        /// </summary>
        public string SkinImage { get; set; }

        /// <summary>
        /// 默认
        /// </summary>
        public int? IsDefault { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public string CategoryId { get; set; }

        /// <summary>
        /// 全局背景
        /// </summary>
        public string GlobalBackground { get; set; }

        /// <summary>
        /// 系统皮肤标记
        /// </summary>
        public int? SystemMark { get; set; }

        /// <summary>
        /// 使用方式
        /// </summary>
        public int? UseMode { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 有效标记
        /// </summary>
        public int? EnabledMark { get; set; }

        /// <summary>
        /// 皮肤详情
        /// </summary>
        public List<ResCommonAPPSkinDetail> ResCommonAPPSkinDetails { get; set; }
    }
}
