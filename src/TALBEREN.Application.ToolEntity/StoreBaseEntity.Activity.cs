namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 门店请求基础信息：门店客户
    /// </summary>
    public partial class StoreBaseEntity
    {
        /// <summary>
        /// 门店客户ID
        /// </summary>
        public string CustomerId { get; set; }
    }
}
