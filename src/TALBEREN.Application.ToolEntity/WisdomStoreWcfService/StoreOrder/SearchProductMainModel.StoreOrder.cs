namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品搜索
    /// </summary>
    public partial class SearchProductMainModel
    {
        /// <summary>
        /// 足金999.9展示为999
        /// </summary>
        public int? Four9ToThree9Mark { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string TagsStr { get; set; }
        /// <summary>
        /// 最小克重
        /// </summary>
        public double MinGoldWeight { get; set; }
    }
}
