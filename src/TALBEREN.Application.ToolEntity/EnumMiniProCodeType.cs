namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 小程序码场景参数
    /// </summary>
    public enum EnumMiniProCodeType
    {
        /// <summary>
        /// 页面
        /// </summary>
        A01,
        /// <summary>
        /// 推荐人编码
        /// </summary>
        A02,
        /// <summary>
        /// 商城首页
        /// </summary>
        P01,
        /// <summary>
        /// 注册邀请页
        /// </summary>
        P06
    }
}
