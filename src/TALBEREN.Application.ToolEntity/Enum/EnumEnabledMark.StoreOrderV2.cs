namespace TALBEREN.Application.ToolEntity
{
    public static partial class EnumEnabledMark
    {
        /// <summary>
        /// 取消（改单请求）
        /// </summary>
        public const int 取消 = 0;

        /// <summary>
        /// 取消后的订单：无效而未删除
        /// </summary>
        public const int 未删除 = 0;

        /// <summary>
        /// 可删除的订单：已无效
        /// </summary>
        public const int 已删除 = 0;

        /// <summary>
        /// 正常
        /// </summary>
        public const int 正常 = 1;
    }
}
