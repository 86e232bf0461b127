namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心
    /// </summary>
    public partial class DataCenter
    {
    }
}
