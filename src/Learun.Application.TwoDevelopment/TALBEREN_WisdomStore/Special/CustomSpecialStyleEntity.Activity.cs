
namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 自建活动样式：参数ID
    /// </summary>
    public partial class CustomSpecialStyleEntity
    {
        /// <summary>
        /// 参数ID
        /// </summary>
        public string ParamId { get; set; }
    }
}
