using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 收藏
    /// </summary>
    public partial class StoreCustomerCollectionBLL : WisdomStoreBLL<CustomerCollectionEntity>
    {
        /// <summary>
        /// 收藏列表，queryJson：CollectorId
        /// </summary>
        public IEnumerable<CustomerCollectionEntity> GetWcfPageList(string queryJson)
        {
            return GetList(queryJson);
        }
    }
}
