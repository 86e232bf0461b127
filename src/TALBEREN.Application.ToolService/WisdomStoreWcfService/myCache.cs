namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 共用的数据服务实例
    /// </summary>
    public static class myCache
    {
        /// <summary>
        /// 数据中心
        /// </summary>
        public static readonly DataCenterV3 DataService = new DataCenterV3();
    }
}
