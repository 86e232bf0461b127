
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 专题样式：活动服务用到的字段
    /// </summary>
    public partial class SpecialStyleMainEntity
    {
        /// <summary>
        /// 专题样式ID
        /// </summary>
        public string SpecialStyleMainId { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 分类
        /// </summary>
        public int? CategoryId { get; set; }
        /// <summary>
        /// 样式图
        /// </summary>
        public string CoverPicture { get; set; }
        /// <summary>
        /// 首页入口展示商品数
        /// </summary>
        public string DoorwayDataNums { get; set; }
    }
}
