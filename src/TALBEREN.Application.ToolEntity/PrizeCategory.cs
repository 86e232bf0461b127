namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 奖品类别
    /// </summary>
    public enum PrizeCategory
    {
        /// <summary>
        /// 谢谢参与
        /// </summary>
        谢谢参与 = 0,
        /// <summary>
        /// 优惠券
        /// </summary>
        优惠券 = 1,
        /// <summary>
        /// 实物
        /// </summary>
        实物 = 2,
        /// <summary>
        /// 第三方外部平台
        /// </summary>
        第三方外部平台 = 3
    }
}
