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
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle { get; set; }
        /// <summary>
        /// 活动类型（1专题 2限时抢购）
        /// </summary>
        public int? ActivityType { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }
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
        /// 发布标志（1上线）
        /// </summary>
        public int? EnabledMark { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public int? DeleteMark { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartDate { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 分享标题
        /// </summary>
        public string ShareTitle { get; set; }
        /// <summary>
        /// 分享图
        /// </summary>
        public string ShareLogo { get; set; }
        /// <summary>
        /// 分享描述
        /// </summary>
        public string ShareDescription { get; set; }
        /// <summary>
        /// 样式扩展
        /// </summary>
        public string StyleExtendJson { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }
        /// <summary>
        /// 创建人ID
        /// </summary>
        public string CreateUserId { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUserName { get; set; }
        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? ModifyDate { get; set; }
        /// <summary>
        /// 修改人ID
        /// </summary>
        public string ModifyUserId { get; set; }
        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUserName { get; set; }
        #endregion
    }
}
