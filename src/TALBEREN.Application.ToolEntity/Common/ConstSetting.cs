namespace TALBEREN.Application.ToolEntity.Common
{
    /// <summary>
    /// 常量设置
    /// </summary>
    public static class ConstSetting
    {
        /// <summary>
        /// 应用（StoreCommon.GetCurrAppId 的取值）
        /// </summary>
        public enum AppID
        {
            /// <summary>
            /// 现享
            /// </summary>
            现享 = 1,
            /// <summary>
            /// 推推（微信小程序、微信小店）
            /// </summary>
            推推 = 2
        }

        /// <summary>
        /// 奖品分类/类别
        /// </summary>
        public enum PrizeCategory
        {
            /// <summary>
            /// 谢谢参与（奖项的奖品分类）
            /// </summary>
            谢谢参与 = 3,
            /// <summary>
            /// 优惠券（奖品类别）
            /// </summary>
            优惠券 = 11,
            /// <summary>
            /// 第三方外部平台（奖品类别）
            /// </summary>
            第三方外部平台 = 13
        }
    }
}
