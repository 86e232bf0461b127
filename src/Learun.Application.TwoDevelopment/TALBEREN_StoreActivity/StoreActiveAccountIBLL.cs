using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using Learun.Util;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// StoreActiveAccountIBLL
    /// </summary>
    public interface StoreActiveAccountIBLL
    {
        /// <summary>
        /// GetEntitiesByQuery
        /// </summary>
        IEnumerable<ResActiveAccountModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null);

        /// <summary>
        /// SaveModel
        /// </summary>
        void SaveModel(string keyValue, ActiveAccountEntity entity);
    }
}
