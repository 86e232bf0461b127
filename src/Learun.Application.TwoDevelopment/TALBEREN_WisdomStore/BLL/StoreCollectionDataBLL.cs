using System;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 数据采集
    /// </summary>
    public partial class StoreCollectionDataBLL : WisdomStoreBLL<CollectionDataEntity>
    {
    }
}
