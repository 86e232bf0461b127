namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品搜索主表
    /// </summary>
    public class SearchProductMainModel
    {
    }
}
