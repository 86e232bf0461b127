namespace TALBEREN.Application.ToolEntity.WisdomStoreWcfService
{
    /// <summary>
    /// 商品相册
    /// </summary>
    public class ResProductAlbums
    {
    }
}
