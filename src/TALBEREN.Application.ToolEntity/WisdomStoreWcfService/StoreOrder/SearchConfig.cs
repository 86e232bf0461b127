namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品查询配置
    /// </summary>
    public static class SearchConfig
    {
        /// <summary>
        /// 客户 PLUS 标识
        /// </summary>
        public enum PlusMark
        {
            /// <summary>
            /// 普通客户
            /// </summary>
            Normal = 0,
            /// <summary>
            /// 分销商
            /// </summary>
            Distributor = 1
        }

        /// <summary>
        /// 客户权限渠道
        /// </summary>
        public enum ChannelId
        {
            /// <summary>
            /// 足金999.9显示为999
            /// </summary>
            Four9ToThree9Mark
        }
    }
}
