namespace TALBEREN.Application.ToolService
{
    /// <summary>
    /// 数据中心（V3）：ERP 数据接口的封装
    /// </summary>
    public partial class DataCenterV3
    {
    }
}
