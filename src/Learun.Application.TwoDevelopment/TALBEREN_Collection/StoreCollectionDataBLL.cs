using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_Collection
{
    /// <summary>
    /// 访问采集数据
    /// </summary>
    public class StoreCollectionDataBLL : StoreQueryBLL<CollectionDataEntity>
    {
    }
}
