namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心（DataCenterV3）
    /// </summary>
    public partial class DataCenterV3
    {
    }
}
