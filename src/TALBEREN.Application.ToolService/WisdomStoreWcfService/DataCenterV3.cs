namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（V3商品与价格机制）
    /// </summary>
    public partial class DataCenterV3
    {
    }
}
