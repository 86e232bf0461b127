namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 单品统计
    /// </summary>
    public class ResSingleItemAnalysisModel
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 产品图片
        /// </summary>
        public string CoverPicture { get; set; }

        /// <summary>
        /// 浏览量
        /// </summary>
        public int Pageviews { get; set; }

        /// <summary>
        /// 排名
        /// </summary>
        public int SortCode { get; set; }
    }
}
