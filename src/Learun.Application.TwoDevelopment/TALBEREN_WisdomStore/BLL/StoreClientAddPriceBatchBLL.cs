using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Learun.Util;
using Learun.Util.Common;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;

namespace Learun.Application.TwoDevelopment.TALBEREN_WisdomStore
{
    /// <summary>
    /// 客户加价批次
    /// </summary>
    public partial class StoreClientAddPriceBatchBLL : WisdomStoreBLL<ClientAddPriceBatchEntity>
    {
        /// <summary>
        /// 客户加价批次（可分页）
        /// </summary>
        public IEnumerable<ResClientAddPriceBatchEntity> GetResAddPriceBatchList(string queryJson, Pagination pagination)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResClientAddPriceBatchEntity();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
