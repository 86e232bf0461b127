using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题活动：活动服务用到的字段
    /// </summary>
    public partial class SpecialMainEntity
    {
        #region 实体成员
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }
        /// <summary>
        /// 专题样式ID
        /// </summary>
        public string SpecialStyleMainId { get; set; }
        /// <summary>
        /// 优惠方式（1抢购价 2立减 3折扣）
        /// </summary>
        public int? DiscountType { get; set; }
        /// <summary>
        /// 应用
        /// </summary>
        public int? AppId { get; set; }
        /// <summary>
        /// 平台
        /// </summary>
        public int? PlatType { get; set; }
        /// <summary>
        /// 分享描述
        /// </summary>
        public string ShareDescription { get; set; }
        #endregion
    }
}
