using Learun.Util.Common;
using Learun.Util;
using TALBEREN.Application.ToolEntity.WisdomStoreWcfService;
using System.Linq;
using System;
using System.Collections.Generic;
using Learun.Application.TwoDevelopment.TALBEREN_WisdomStore;

namespace Learun.Application.TwoDevelopment.TALBEREN_StoreActivity
{
    /// <summary>
    /// 核销店员配置
    /// </summary>
    public partial class StoreVerifyClerkConfigBLL : WisdomStoreBLL<VerifyClerkConfigEntity>
    {
        /// <summary>
        /// 核销店员配置
        /// </summary>
        public new IEnumerable<ResVerifyClerkConfigModel> GetEntitiesByQuery(string queryJson, Pagination pagination = null)
        {
            return Page(GetList(queryJson), pagination).Select(t =>
            {
                var model = new ResVerifyClerkConfigModel();
                CommonMethod.Mapper(t, ref model);
                return model;
            }).ToList();
        }
    }
}
