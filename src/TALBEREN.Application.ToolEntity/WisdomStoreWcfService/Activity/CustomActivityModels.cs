/*
 * Request and response shapes for store-built activities: query, create, update and delete
 * parameters, the activity with its products, and the styles a channel offers. Create sends
 * product IDs as strings while the returned activity carries full product models. The update type
 * extends the create type with the activity ID, and delete needs both that ID and the channel
 * code.
 */
using System;
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 自建活动查询参数
    /// </summary>
    public class ReqQuCustomActivity
    {
        /// <summary>
        /// The same activity key that CustomActivityModel and the update and delete requests carry;
        /// Keyword narrows the products.
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 商品关键字
        /// </summary>
        public string Keyword { get; set; }
    }

    /// <summary>
    /// 新增自建活动参数
    /// </summary>
    public class ReqCrCustomActivity
    {
        public string CustomerId { get; set; }
        /// <summary>
        /// 活动频道ID
        /// </summary>
        public string ActiveChannelId { get; set; }
        /// <summary>
        /// 频道编码
        /// </summary>
        public string ChannelCode { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Start and end dates are plain strings here and in CustomActivityModel, so these types
        /// enforce no format.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// 样式ID
        /// </summary>
        public string StyleMainId { get; set; }
        public string CoverPicture { get; set; }
        public string ActivityColor { get; set; }
        public string ActivityBackGroundImg { get; set; }
        public string ActivityBanner { get; set; }
        /// <summary>
        /// 商品展示样式
        /// </summary>
        public string ProductDisplay { get; set; }
        /// <summary>
        /// Nullable, so a request may leave out the sort order.
        /// </summary>
        public int? SortCode { get; set; }
        /// <summary>
        /// 活动商品ID
        /// </summary>
        public List<string> Products { get; set; }
    }

    /// <summary>
    /// 修改自建活动参数
    /// </summary>
    public class ReqUpCustomActivity : ReqCrCustomActivity
    {
        /// <summary>
        /// Inherits every create field, so an update sends the whole activity together with the ID
        /// of the activity being changed.
        /// </summary>
        public string SpecialMainId { get; set; }
    }

    /// <summary>
    /// 删除自建活动参数
    /// </summary>
    public class ReqDeleteCustomActivity
    {
        /// <summary>
        /// Deletion is addressed by activity ID together with the channel code.
        /// </summary>
        public string SpecialMainId { get; set; }
        public string ChannelCode { get; set; }
    }

    /// <summary>
    /// 自建活动
    /// </summary>
    public class CustomActivityModel
    {
        public string SpecialMainId { get; set; }
        public string CustomerId { get; set; }
        public string ActiveChannelId { get; set; }
        public string ChannelCode { get; set; }
        public string Title { get; set; }
        public string StyleMainId { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string CoverPicture { get; set; }
        public string ActivityColor { get; set; }
        public string ActivityBackGroundImg { get; set; }
        public string ActivityBanner { get; set; }
        public string ProductDisplay { get; set; }
        public int? SortCode { get; set; }
        /// <summary>
        /// Full product rows, unlike the plain ID list that create and update requests send.
        /// </summary>
        public List<CustomActivityProductModel> Products { get; set; }
    }

    /// <summary>
    /// 自建活动商品
    /// </summary>
    public class CustomActivityProductModel
    {
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string CoverPicture { get; set; }
        public string GoodsNo { get; set; }
        /// <summary>
        /// Stock is an int and prices and gold weights are doubles, none nullable, so values
        /// missing from the source read as zero instead of null.
        /// </summary>
        public int StockQuantity { get; set; }
        public double CostPrice { get; set; }
        public double SellPrice { get; set; }
        /// <summary>
        /// Min and max gold weight give the product's gold weight range.
        /// </summary>
        public double MinGoldWeight { get; set; }
        public double MaxGoldWeight { get; set; }
    }

    /// <summary>
    /// 个性化活动样式参数
    /// </summary>
    public class ReqCustomActivityStyle
    {
        public string ChannelCode { get; set; }
    }

    /// <summary>
    /// 个性化活动可用样式
    /// </summary>
    public class CustomActivityStyleModel
    {
        public string StyleMainId { get; set; }
        public string Title { get; set; }
        public string CoverPicture { get; set; }
        public int? CategoryId { get; set; }
        /// <summary>
        /// Display options the style offers, each a key with a name.
        /// </summary>
        public List<ProductDisplayModel> CommonStyleParamList { get; set; }
    }

    /// <summary>
    /// 商品展示样式
    /// </summary>
    public class ProductDisplayModel
    {
        public string Key { get; set; }
        public string Name { get; set; }
    }
}
