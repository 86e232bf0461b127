/*
 * Maps one page of markup-batch records from the inherited WCF page query into
 * ResClientAddPriceBatchEntity response models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// StoreClientAddPriceBatchBLL
    /// </summary>
    public partial class StoreClientAddPriceBatchBLL : StoreQueryBLL<ClientAddPriceBatchEntity>
    {
            /// <summary>
        /// 加价批次列表（返回模型）
        /// </summary>
        public IEnumerable<ResClientAddPriceBatchEntity> GetResAddPriceBatchList(string queryJson, Pagination pagination = null)
        {
            // Pagination defaults to null and is passed unchanged to GetWcfPageList, so that
            // inherited call decides what happens without paging.
            return MapList<ResClientAddPriceBatchEntity>(GetWcfPageList(queryJson, pagination));
        }
}
}
