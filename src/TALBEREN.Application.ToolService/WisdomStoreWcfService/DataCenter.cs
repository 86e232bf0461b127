namespace TALBEREN.Application.ToolService.WisdomStoreWcfService
{
    /// <summary>
    /// 数据中心：商城的产品、现货、品类、标签及客户设置
    /// </summary>
    public partial class DataCenter
    {
    }
}
