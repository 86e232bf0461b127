namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 门店接口全局请求参数
    /// </summary>
    public partial class StoreBaseEntity
    {
        /// <summary>
        /// Every parameter is a string, including the seconds timestamp in Time, so any numeric
        /// check must parse it first.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        public string Device { get; set; }

        /// <summary>
        /// 时间戳（秒）
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public string VerId { get; set; }

        public string OnlineMark { get; set; }

        public string Sign { get; set; }

        public string AppId { get; set; }

        /// <summary>
        /// 客户ID
        /// </summary>
        public string CustomerId { get; set; }

    }
}
