using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// StoreActivityTaskIBLL
    /// </summary>
    public interface StoreActivityTaskIBLL
    {
        /// <summary>
        /// GetEntitiesByQuery
        /// </summary>
        IEnumerable<ResActivityTaskModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);
    }
}
