namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 应用标识
    /// </summary>
    public static partial class AppIdMarkEnum
    {
        /// <summary>
        /// 门店端
        /// </summary>
        public const int ToB = 1;

        /// <summary>
        /// 顾客端
        /// </summary>
        public const int ToC = 2;
    }


    /// <summary>
    /// 平台
    /// </summary>
    public enum EnumPlaform
    {
        /// <summary>
        /// 优购平台
        /// </summary>
        优购平台 = 1
    }

    /// <summary>
    /// 平台
    /// </summary>
    public enum Platform
    {
        /// <summary>
        /// 客户平台
        /// </summary>
        Platform_Customer = 1
    }

    /// <summary>
    /// PLUS购买限制
    /// </summary>
    public enum PlusMark_Status
    {
        /// <summary>
        /// 不限制
        /// </summary>
        PlusMark_Open = 0,
        /// <summary>
        /// 限制智金才能购买
        /// </summary>
        PlusMark_Astrict = 1
    }

    /// <summary>
    /// 客户权限渠道键
    /// </summary>
    public static partial class EnumHomeCustomerRoleAuthRuleChannelIdKey
    {
        /// <summary>
        /// 四九转三九
        /// </summary>
        public const string Four9ToThree9Mark = "Four9ToThree9Mark";
    }

    /// <summary>
    /// 有效标识
    /// </summary>
    public static partial class EnumEnabledMark
    {
        /// <summary>
        /// 无效
        /// </summary>
        public const int Disabled = 0;

        /// <summary>
        /// 有效
        /// </summary>
        public const int Available = 1;
    }

    /// <summary>
    /// 采集类型
    /// </summary>
    public enum CollectionTypeEnum
    {
        /// <summary>
        /// 商品
        /// </summary>
        Product = 1,
        /// <summary>
        /// 品类
        /// </summary>
        Category = 2
    }

    /// <summary>
    /// 活动配置键
    /// </summary>
    public enum ActivityConfigEnum
    {
        /// <summary>
        /// 四九转三九
        /// </summary>
        Four9ToThree9Mark = 1
    }
}
