using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// APP 皮肤
    /// </summary>
    public partial class ResCommonAPPSkin
    {
        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string SkinName { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string SkinImage { get; set; }

        /// <summary>
        /// 默认
        /// </summary>
        public int? IsDefault { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
    }

    /// <summary>
    /// APP 皮肤明细
    /// </summary>
    public partial class ResCommonAPPSkinDetail
    {
        /// <summary>
        /// 明细ID
        /// </summary>
        public string APPSkinDetailId { get; set; }

        /// <summary>
        /// 皮肤ID
        /// </summary>
        public string APPSkinId { get; set; }

        /// <summary>
        /// 场景
        /// </summary>
        public string ScenesId { get; set; }

        /// <summary>
        /// 图片
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }
    }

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
