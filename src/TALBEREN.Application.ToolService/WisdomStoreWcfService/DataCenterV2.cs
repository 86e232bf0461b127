namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（V2价格机制）
    /// </summary>
    public partial class DataCenterV2
    {
    }
}
