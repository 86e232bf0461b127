namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 品类统计
    /// </summary>
    public class ResCategoryAnalysisModel
    {
        /// <summary>
        /// 品类ID
        /// </summary>
        public int? DicId { get; set; }

        /// <summary>
        /// 材质品类
        /// </summary>
        public string MaterialCategory { get; set; }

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
