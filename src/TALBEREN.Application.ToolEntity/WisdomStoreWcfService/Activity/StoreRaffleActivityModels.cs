/*
 * Data shapes for a large-screen paid raffle page and related activity data.
 * ResStoreRaffleActivityModel holds the page background and two AttachPositionBean blocks: one for
 * the mini-program code and one for the activity description. Each block pairs an image Url with a
 * PositionBean, optional StrategyItemModel items and styling. ReqCommonAPPModel and FlashSaleInfo
 * are separate carriers. None of them has logic.
 */
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 大屏扣费抽奖信息
    /// </summary>
    public class ResStoreRaffleActivityModel
    {
        public string BackgroundImage { get; set; }
        public string BackgroundColor { get; set; }
        /// <summary>
        /// 小程序码及位置
        /// </summary>
        public AttachPositionBean WxAttachPosition { get; set; }
        /// <summary>
        /// 活动说明
        /// </summary>
        public AttachPositionBean ContentAttachPositionBean { get; set; }
    }

    /// <summary>
    /// 附加图片及位置
    /// </summary>
    public class AttachPositionBean
    {
        public string Url { get; set; }
        public PositionBean PositionBean { get; set; }
        /// <summary>
        /// AttachItems lets one positioned block carry further items besides its single Url image.
        /// </summary>
        public List<StrategyItemModel> AttachItems { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundRedius { get; set; }
    }

    /// <summary>
    /// 小程序场景参数
    /// </summary>
    public class ReqCommonAPPModel
    {
        /// <summary>
        /// This is a list, so one request can pass several scene IDs at once.
        /// </summary>
        public List<string> ScenesIds { get; set; }
    }

    /// <summary>
    /// 限时特惠信息
    /// </summary>
    public partial class FlashSaleInfo
    {
        public string ProductId { get; set; }
        public int? DiscountType { get; set; }
        public int? PriceValue { get; set; }
        public int? MarketPrice { get; set; }
        public double DiscountedPrice { get; set; }
        public string EndDate { get; set; }
        public int LimitSecond { get; set; }
        public string DetailBackdrop { get; set; }
    }
}
