namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 公共广告及其资讯内容
    /// </summary>
    public class CommonAPPADModel
    {
        /// <summary>
        /// 广告
        /// </summary>
        public CommonAPPADEntity CommonAPPADEntity { get; set; }

        /// <summary>
        /// 资讯内容
        /// </summary>
        public ActivityContentMainEntity ActivityContentMainEntity { get; set; }
    }
}
