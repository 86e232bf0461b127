using System;

namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品列表项
    /// </summary>
    public class ResProductList
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 款号
        /// </summary>
        public string GoodsNo { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 封面图
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 克重
        /// </summary>
        public double? GoldWeight { get; set; }

        /// <summary>
        /// 销售价
        /// </summary>
        public double? SellPrice { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? SortCode { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateDate { get; set; }

        /// <summary>
        /// 主石标记
        /// </summary>
        public int? MainStoneMark { get; set; }
    }
}
