using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using System.Collections.Generic;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreRaffleActivityIBLL
    /// </summary>
    public interface StoreRaffleActivityIBLL
    {
        /// <summary>
        /// GetEntitiesByQuery
        /// </summary>
        IEnumerable<ResRaffleActivityModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);

        /// <summary>
        /// GetEntity
        /// </summary>
        ResRaffleActivityModel GetEntity(string keyValue);
    }
}
