namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（DataCenterV2）
    /// </summary>
    public partial class DataCenterV2
    {
    }
}
