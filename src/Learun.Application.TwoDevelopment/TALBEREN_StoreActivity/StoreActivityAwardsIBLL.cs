using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// StoreActivityAwardsIBLL
    /// </summary>
    public interface StoreActivityAwardsIBLL
    {
        /// <summary>
        /// GetEntitiesByQuery
        /// </summary>
        IEnumerable<ResActivityAwardsModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);
    }
}
