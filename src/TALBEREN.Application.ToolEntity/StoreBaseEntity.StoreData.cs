namespace TALBEREN.Application.ToolEntity
{
    /// <summary>
    /// 商城请求基础参数：客户与主石条件
    /// </summary>
    public partial class StoreBaseEntity
    {
    }
}
