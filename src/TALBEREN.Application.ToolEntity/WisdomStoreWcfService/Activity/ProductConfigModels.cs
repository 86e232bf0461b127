/*
 * Parameter and result shapes for products configured in an activity: add, edit, delete and query
 * requests, the configured product row, and a paged product search request. Edit extends add with
 * the configuration ID LimitProductId, and delete takes the activity ID plus a list of such IDs.
 * ProductConfigInfo joins the configured values with product details and tags.
 */
using System.Collections.Generic;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 新增活动产品配置参数
    /// </summary>
    public class ReqAddProductConfig
    {
        /// <summary>
        /// Activity that the product configuration belongs to.
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 产品ID
        /// </summary>
        public string DataId { get; set; }
        public int? DataCategory { get; set; }
        /// <summary>
        /// 优惠值
        /// </summary>
        public int? PriceValue { get; set; }
        /// <summary>
        /// 市场价
        /// </summary>
        public int? MarketPrice { get; set; }
    }

    /// <summary>
    /// 修改活动产品配置参数
    /// </summary>
    public class ReqEditProductConfig : ReqAddProductConfig
    {
        /// <summary>
        /// Identifies the existing configuration row; every add field is sent along with it.
        /// </summary>
        public string LimitProductId { get; set; }
    }

    /// <summary>
    /// 删除活动产品配置参数
    /// </summary>
    public class ReqDeleteProductConfig
    {
        /// <summary>
        /// Activity that owns the configuration rows listed in productList.
        /// </summary>
        public string SpecialMainId { get; set; }
        /// <summary>
        /// 配置ID（LimitProductId）
        /// </summary>
        public List<string> productList { get; set; }
    }

    /// <summary>
    /// 活动产品配置查询参数
    /// </summary>
    public partial class ReqQueryProductConfig
    {
        public string SpecialMainId { get; set; }
        public string Keyword { get; set; }
    }

    /// <summary>
    /// 活动产品配置
    /// </summary>
    public partial class ProductConfigInfo
    {
        public string LimitProductId { get; set; }
        public string SpecialMainId { get; set; }
        public string DataId { get; set; }
        public int? DataCategory { get; set; }
        public int? PriceValue { get; set; }
        public int? MarketPrice { get; set; }
        /// <summary>
        /// DiscountType appears only on the returned row, not in the add or edit requests.
        /// </summary>
        public int? DiscountType { get; set; }
        public string ProductId { get; set; }
        public string Title { get; set; }
        public string GoodsNo { get; set; }
        public string CoverPicture { get; set; }
        public string MaterialId { get; set; }
        public int? MainStoneMark { get; set; }
        /// <summary>
        /// Stock, prices and gold weights are non-nullable, so absent values read as zero.
        /// </summary>
        public int StockQuantity { get; set; }
        public double CostPrice { get; set; }
        public double SellPrice { get; set; }
        public double OriginalPrice { get; set; }
        public double MinGoldWeight { get; set; }
        public double MaxGoldWeight { get; set; }
        public List<NormalTag> Tags { get; set; }
    }

    /// <summary>
    /// 活动产品列表参数
    /// </summary>
    public class ReqQueryProducts
    {
        public string SpecialMainId { get; set; }
        /// <summary>
        /// Paging for the product list; ProductSearch holds the filter conditions.
        /// </summary>
        public TALBEREN.Application.ToolEntity.Common.Pagination Page { get; set; }
        public ProductSearch ProductSearch { get; set; }
    }
}
